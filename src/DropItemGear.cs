/*
 * Gear icon for the spellbook and its toolbar copies that works like the spell icon, but is gated
 * by level and gold and shows how many of the item the player holds. Start works out whether the
 * gear is unlocked and affordable. buy uses those flags to show a locked or expensive popup or to
 * hand the purchase to the spellbook. Update polls the held amount from the spellbook each frame
 * and toggles the owning slot's collider, while OnPress, OnDrag and Drop move the item on a plane
 * through the pressed point. Releasing a toolbar copy always clears its slot, and the copy is
 * destroyed unless the release is over a gear slot.
 */
using UnityEngine;
using System;

public class DropItemGear : MonoBehaviour
{
	MasterConstList.MasterGearList.Gears gearInfo = new MasterConstList.MasterGearList.Gears();
	
	public int _id = -1;
	
	private Rect ScreenBounds;
	
	public Transform target;
	public Vector3 StartPos;
	Plane mPlane;
	Vector3 mLastPos;
	UIPanel mPanel;
	bool pressedHere = false;
	public bool onToolbar;
	/// <summary>
	/// Set by DragDropSurfaceGear on the copies it creates; null for items in the spellbook.
	/// </summary>
	public DragDropSurfaceGear toolbaritem;
	public bool isDragging = false;
	public bool Bought = false;
	public bool turnoncollider;
	public NGUISpellBookScript mainScript;
	/// <summary>
	/// Refreshed every frame from the spellbook; DragDropSurfaceGear accepts the item only while
	/// this is above 0.
	/// </summary>
	public int amountHave;
	public UILabel amountLabel;
	public UISprite background;
	public bool shortsword;
	bool Available;
	bool Afford;
	
	void Start ()
	{
		target = gameObject.transform;
		StartPos = target.position;
		mainScript = GameObject.Find("Spellbook").GetComponent("NGUISpellBookScript") as NGUISpellBookScript;
		background = FindChild("Background").GetComponent("UISprite") as UISprite;
		
		int level = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.level;
		int avail = gearInfo.FindGearByName(gameObject.name).Avail;
		// Reaching the Avail level unlocks the gear and hides its dark overlay; an exception from
		// a missing overlay child is ignored.
		if(level>=avail)
		{
			Available = true;
			try{	FindChild("SlicedSprite (BlackTransparent)").SetActiveRecursively(false);}
			catch(Exception){}
		}
		
		UpdateAAs();
	}
	
	GameObject FindChild( string pName )
	{ Transform trans = GetComponent<Transform>();
		foreach(Transform t in trans)
		{
			if(t.gameObject.name == pName)
			{
				return t.gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Affordable when the gold cost is at most current gold: cost 100 with 100 gold is affordable,
	/// with 99 it is not.
	/// </summary>
	private void UpdateAAs(){
		int cashAvailable = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.currentGold;
		int cashCost = gearInfo.FindGearByName(this.name).GoldCost;
		if(cashCost > cashAvailable)
		{
			Afford = false;
		}
		else
		{
			Afford = true;
		}
	}
	
	public void buy(){
		// Recomputed first so the checks use the gold held right now.
		UpdateAAs();
		if(!Available)
		{
			mainScript.PopupDisplay("Gear", "Locked", gearInfo.FindGearByName(this.name).Avail.ToString());
		}
		else if(!Afford)
		{
			mainScript.PopupDisplay("Gear", "Expensive", "");
		}
		else
		{
			mainScript.buyGear (name);
		}
		UpdateAAs();
	}
	
	void Update()
	{
		if(onToolbar)
		{
			// Unlike spells, only dragging, not just pressing, turns the slot's collider back on.
			if(!isDragging)
			{
				toolbaritem.collider.enabled = false;
			}
			else
			{
				toolbaritem.collider.enabled = true;
			}
		}
		else if(_id == -1)
		{
			_id = mainScript.getIndex(name);
		}
		
		// Polled every frame so the label follows the amount without any event.
		amountHave = mainScript.getAmountGear(name);
		amountLabel.text = amountHave.ToString();
		if(isDragging)
		{
			background.depth = 20;
			// The label stays one depth step above the background, both while dragging and at
			// rest.
			amountLabel.depth = 21;
		}
		else
		{
			background.depth = 0;
			amountLabel.depth = 1;
		}
	}
	
	void OnTooltip (bool show)
	{
		// Affordability is recomputed from current gold each time the tooltip is requested.
		int cashAvailable = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.currentGold;
		if(!onToolbar){
			MasterConstList.MasterGearList.Gears localGear = new MasterConstList.MasterGearList.Gears();
			int cashCost = localGear.FindGearByName(this.name).GoldCost;
			if(cashCost > cashAvailable)
			{
				Afford = false;
			}
			else
			{
				Afford = true;
			}
			if (show)
			{
				// Unlocked and affordable gives the normal tooltip, unlocked only gives the
				// can't-afford text, and locked gives the unavailable text.
				if(Available && Afford){
					UITooltip.ShowText(localGear.FindGearByName(this.name).TooltipDisplay);
				}
				else if(Available) {
					UITooltip.ShowText(localGear.FindGearByName(this.name).TooltipCantAfford);
				}
				else UITooltip.ShowText(localGear.FindGearByName(this.name).UnAvailableTooltipDisplay);
			}
			else
			{
				UITooltip.ShowText(null);
			}
		}
		else
		{
			if (show)
			{
				UITooltip.ShowText(gearInfo.FindGearByName(this.name).SpellbookToolbarTooltipDisplay);
			}
			else
			{
				UITooltip.ShowText(null);
			}		
		}
	}
	
	void Drop()
	{
		isDragging = false;
		if(!onToolbar)
		{
			mainScript.DisableAllColliders();
		}
		// Unlike spells, releasing in place opens no buy box; buying goes through buy.
		if(!onToolbar){
			DragDropSurfaceGear destination = (UICamera.lastHit.collider != null) ? UICamera.lastHit.collider.gameObject.GetComponent<DragDropSurfaceGear>() : null;
			if(destination != null){
				transform.position = this.StartPos;	
			}
			else
			{
				if(target.position!=StartPos)
				{
					iTween.MoveTo(gameObject, StartPos, .5f);
				}
			}
		}
		else
		{
			// The slot is cleared before the destination is checked, so a copy moved to another
			// slot leaves its old slot empty.
			toolbaritem.OnDrop(null);
			
			DragDropSurfaceGear destination = (UICamera.lastHit.collider != null) ? UICamera.lastHit.collider.gameObject.GetComponent<DragDropSurfaceGear>() : null;
			if(destination == null){
				Destroy(gameObject);
			}
			
		}
	}
	
	void OnPress (bool pressed)
	{
		if(toolbaritem)
		{
			toolbaritem.gameObject.collider.enabled=true;
		}
		if (enabled && NGUITools.GetActive(gameObject) && target != null)
		{	
			if (pressed)
			{
				mLastPos = UICamera.lastHit.point;
				Transform trans = UICamera.currentCamera.transform;
				mPlane = new Plane ((mPanel != null ? mPanel.cachedTransform.rotation : trans.rotation) * Vector3.back, mLastPos);
				// Drop runs only on a release that follows a press on this item.
				pressedHere = true;
			}
			else
			{
				if(pressedHere) {Drop ();}
			}
		}
	}
	
	void OnDrag (Vector2 deltaPos)
	{
		if (enabled && NGUITools.GetActive(gameObject) && target != null)
		{	
			// There is no bought check, so any gear icon can be dragged; DragDropSurfaceGear
			// decides by amount whether to accept it.
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
			
			float dist = 0f;
			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			
			if (mPlane.Raycast(ray, out dist))
			{
				Vector3 currentPos = ray.GetPoint(dist);
				Vector3 offset = currentPos - mLastPos;
				mLastPos = currentPos;
				
				if (offset.x != 0f || offset.y != 0f)
				{
					offset = target.InverseTransformDirection(offset);
					offset = target.TransformDirection(offset);
				}
				if(!onToolbar)
				{
					mainScript.EnableAllColliders();
				}
				isDragging = true;
				target.position += offset;
			}
		}
	}
}
