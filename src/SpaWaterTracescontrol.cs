/*
 * Puts a stain or water-trace overlay on the head and body meshes and fades it through its alpha.
 * Init copies the two overlay materials, builds the arrays for each renderer, and picks the
 * starting look from which spa items are finished. The two alpha properties then swap the arrays
 * and set the fade, so the property set last decides which overlay shows.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Each renderer gets a two-entry material array: an overlay first, then its own material.
/// </summary>
public class SpaWaterTracescontrol : TabTale.GameView
{	
	[Inject]
	public GameMainController m_MainCtrl{ get; set;}
	private GameObject mHead;
	private GameObject mBody;
	private Material mStain;
	private Material mWaterTraces;
	private Material[] mWaters;
	private Material[] mStains;
	private Material[] mBodyWaters;
	private Material[] mBodyStains;
	private SkinnedMeshRenderer mHeadRenderer;
	private SkinnedMeshRenderer mBodyRenderer;
	private Material mHeadMaterial;
	private Material mBodyMaterial;
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		Init();
	}

	/// <summary>
	/// Needs objects tagged Head_Model and Body_Model with SkinnedMeshRenderers in the scene; the
	/// injected m_MainCtrl is read here, after base.Start.
	/// </summary>
	private void Init()
	{
		mHead = GameObject.FindWithTag("Head_Model");
		mBody = GameObject.FindWithTag("Body_Model");
		mHeadRenderer = mHead.GetComponent<SkinnedMeshRenderer>();
		mHeadMaterial = mHeadRenderer.material;
		mBodyRenderer = mBody.GetComponent<SkinnedMeshRenderer>();
		mBodyMaterial = mBodyRenderer.material;
		mWaterTraces = Instantiate(Resources.Load("spa_water_traces")) as Material;
		mStain = Instantiate(Resources.Load("spa_stain")) as Material;
		mWaters = new Material[]{mWaterTraces,mHeadMaterial};
		mStains = new Material[]{mStain,mHeadMaterial};
		mBodyWaters = new Material[]{mWaterTraces,mBodyMaterial};
		mBodyStains = new Material[]{mStain,mBodyMaterial};
		// Both overlays start invisible and the branches below raise only the one they show; if
		// spa_soap, spa_nozzle and spa_towel are all finished, no branch runs and the renderers
		// keep their own single material.
		CCTool.SetMaterialAlpha(mStain,0f);
		CCTool.SetMaterialAlpha(mWaterTraces,0f);
		if(!m_MainCtrl.gameData.GetCurSceneItemFinish(GameItemID.spa_soap))
		{
			mHeadRenderer.materials = mStains;
			mBodyRenderer.materials = mBodyStains;
			CCTool.SetMaterialAlpha(mStain, 1f);
		}
		else if(!m_MainCtrl.gameData.GetCurSceneItemFinish(GameItemID.spa_nozzle))
		{
			mHeadRenderer.materials = mStains;
			mBodyRenderer.materials = mBodyStains;
			// Soap is done but the nozzle is not yet, so the stain shows at half strength.
			CCTool.SetMaterialAlpha(mStain, 0.5f);
		}
		else if(!m_MainCtrl.gameData.GetCurSceneItemFinish(GameItemID.spa_towel))
		{
			mHeadRenderer.materials = mWaters;
			mBodyRenderer.materials = mBodyWaters;
			CCTool.SetMaterialAlpha(mWaterTraces,1f);
		}
	}
	
	//水印
	public float waterMatAlpha
	{ 
		set { 
			mHeadRenderer.materials = mWaters;
			mBodyRenderer.materials = mBodyWaters;
			CCTool.SetMaterialAlpha(mWaterTraces,value);
		}
		get{ 
			return mWaterTraces.color.a; 	
		}
	}

	//污泥
	public float stainMatAlpha
	{ 
		set { 
			mHeadRenderer.materials = mStains;
			mBodyRenderer.materials = mBodyStains;
			CCTool.SetMaterialAlpha(mStain,value);
		}
		get{ 
			return mStain.color.a; 	
		}
	}
}
