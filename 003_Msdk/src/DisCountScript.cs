/*
 * Two plain holders for the countdown and discount-tier widgets of the group-buy panel; each
 * Destory only drops the references and destroys nothing.
 */
using UnityEngine;
public class DayPanel
{
	public UISprite day;
	public UILabel countDownLable;

	public void Destory()
	{
		day = null;
		countDownLable = null;
	}
}

public class DisCountScript
{
    public UILabel discountNum;
    public UILabel personNum;
    public UISprite discount;


    public void Destory()
    {
        discountNum = null;
        personNum = null;
        discount = null;
    }
}
