/*
 * Shows the pet star-up panel with item, stars and shared center and bottom sections, and plays an
 * upgrade effect on request. ShowFXU creates the particle effect once under the pet item and
 * restarts it. After the given delay it triggers the center and star effects; SetData hides the
 * effect again.
 */
using UnityEngine;

public class PetInfoForStarUpUI : PetInfoUIBase
{
	PetCommonItemUI PetItem;
	PetStarUI Star;
	
	GameObject Center;
	GameObject Bottom;
	
	PetInfoCommonCenterUI m_commonCenter;
	PetInfoCommonBottomUI m_commonBottom;

	GameObject FXU_SoulUpStar;
	UISprite Sprite_Icon;
	
	public PetInfoForStarUpUI(IPetInfoCallback callback,GameObject parentGo):base(callback,"PetSys/PetInfo_StarUp",parentGo)
	{
		PetItem = new PetCommonItemUI(TGCommonFunc.GetGameObjectByName(m_root,"PetItem"));
		Star = new PetStarUI(TGCommonFunc.GetGameObjectByName(m_root,"Star"));

		Center = TGCommonFunc.GetGameObjectByName(m_root,"Center");
		m_commonCenter = new PetInfoCommonCenterUI(Center);
		Bottom = TGCommonFunc.GetGameObjectByName(m_root,"Bottom");
		m_commonBottom = new PetInfoCommonBottomUI(m_callback,Bottom);

		// The item's icon sprite is handed to the particle's ParticleRenderQSetter when the effect
		// is created.
		Sprite_Icon = TGCommonFunc.GetComponentByName<UISprite>(PetItem.gameObject,"Sprite_Icon");
	}
	
	public override void Destroy()
	{
		if(PetItem != null){PetItem.Destroy();PetItem = null;}
		if(Star != null){Star.Destroy();Star = null;}
		if(m_commonCenter != null){m_commonCenter.Destroy();m_commonCenter = null;}
		if(m_commonBottom != null){m_commonBottom.Destroy();m_commonBottom = null;}
		
		Center = null;
		Bottom = null;

		Sprite_Icon = null;
		
		base.Destroy();
	}
	
	public override void SetData(PetItemData data)
	{
		Enable(true);
		
		PetItem.SetData(data);
		Star.SetStarNum(data.starLevel);//星级变化了	
		
		m_commonCenter.SetData(data,PetChildSysType.InfoStarUp);
		m_commonBottom.SetData(data,PetChildSysType.InfoStarUp);

		if(FXU_SoulUpStar != null)
		{
			FXU_SoulUpStar.SetActive(false);
		}
	}
	
	public void ShowFXU(float fxutime)//播放特效
	{
		if(FXU_SoulUpStar == null)
		{
			FXU_SoulUpStar = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_SoulUpStar",PetItem.gameObject);
			ParticleRenderQSetter ps = FXU_SoulUpStar.GetComponent<ParticleRenderQSetter>();
			ps.m_useSprite = Sprite_Icon;
		}

		// Turning it off then on restarts the effect even while it is still playing.
		FXU_SoulUpStar.SetActive(false);
		FXU_SoulUpStar.SetActive(true);

		TimerHelper.SetTimer(()=>{
			// The null checks cover the panel being destroyed before the timer fires, since
			// Destroy nulls these fields.
			if(m_commonCenter != null)
			{
				m_commonCenter.ShowFXU();
			}
			
			if(Star != null)
			{
				Star.ShowFXU();
			}
		},fxutime);
	}
}
