/*
 * Empty class; it is not a MonoBehaviour, so Unity never calls Start or Update.
 */
using UnityEngine;

	public class TotalChargeSysManager
	{
		public TotalChargeSysManager()
		{
		}
		
		void Start()
		{
		}
		
		void Update()
		{
	   	}
	}
