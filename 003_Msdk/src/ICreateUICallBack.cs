/// <summary>
/// Callbacks from role creation: request creation with a name, submit, or roll a random name.
/// </summary>
public interface ICreateUICallBack
{
	void OnCreateRoleRequest(string majorRoleName);

	void OnSubmit();

	void OnRandomName();
}
