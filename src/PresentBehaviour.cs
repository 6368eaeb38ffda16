/*
 * A hittable present tied to one hat unlock index. It removes itself at start if the index is past
 * the unlock array or the hat is already unlocked. When launched, it spawns an NPC wearing the
 * matching head model at 1.25 scale. On destruction it marks the hat unlocked only if it was hit.
 */
using UnityEngine;

public class PresentBehaviour : Hitable
{

	public int unlockIndex;
	public GameObject inventoryRef;
	
	// npc variables
	public GameObject npc;
	public GameObject npcHead;
	
	void Start ()
	{
		if(unlockIndex > Global.hatUnlocks.Length-1 || Global.hatUnlocks[unlockIndex]) Destroy(gameObject);
	}
	
	public override void launch()
	{
		// npc stuff
		
		base.launch();
		
		GameObject newNPC = Instantiate(npc, transform.position, Quaternion.identity) as GameObject;
		npcHead = newNPC.transform.FindChild("PresentNPC").transform.FindChild("npchead").gameObject;
		
		GameObject newHead = Object.Instantiate(inventoryRef.GetComponent<InventoryBehaviour>().headModels[unlockIndex])  as GameObject;
		newHead.transform.parent = npcHead.transform;

		newHead.transform.localPosition = Vector3.zero;
		newHead.transform.localRotation = Quaternion.identity;
		newHead.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
	}
	
	void OnDestroy()
	{
		if(hit)
		{
		Global.hatUnlocks[unlockIndex] = true;
		}
	}
	
	
	void Update ()
	{
	}
}
