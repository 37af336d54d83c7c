/*
 * Spell icon that sits in the spellbook or, as a copy, in a toolbar slot, and handles its own
 * drag, release and tooltip through the NGUI OnPress, OnDrag and OnTooltip events. In the
 * spellbook it tracks whether the spell is bought, unlocked by level and affordable in XP, shows a
 * red or green ring with a matching tooltip, and opens the buy box when clicked without moving.
 * Dragging moves it across a plane through the pressed point. On release a spellbook item returns
 * to its place, while a toolbar copy released off every slot clears its slot and destroys itself.
 * Update keeps the owning slot's collider off while the copy rests and on while it is pressed or
 * dragged.
 */
using UnityEngine;

public class DropItem : MonoBehaviour
{
	/// <summary>
	/// -1 means not fetched yet; Update asks the spellbook for the index once while the item is off
	/// the toolbar.
	/// </summary>
	public int _id = -1;

	MasterConstList.MasterSpellsList.Spells spellInfo = new MasterConstList.MasterSpellsList.Spells();
	string myTooltip = "";

	public Transform target;
	public Vector3 StartPos;
	Plane mPlane;
	Vector3 mLastPos;
	UIPanel mPanel;
	bool mPressed = false;
	public bool onToolbar;
	/// <summary>
	/// Set by DragDropSurface on the copies it creates; null for items in the spellbook.
	/// </summary>
	public DragDropSurface toolbaritem;
	public bool isDragging = false;
	public bool Bought = false;
	public bool turnoncollider;
	public NGUISpellBookScript mainScript;
	public UISprite background;
	public UISlicedSprite glow;
	bool Available;
	bool Afford;
	
	void Start ()
	{
		target = gameObject.transform;
		StartPos = target.position;
		background = FindChild("Background").GetComponent("UISprite") as UISprite;
		GameSettings gameSettings = GameObject.FindWithTag("GameSettings").GetComponent("GameSettings") as GameSettings;
		mainScript = GameObject.Find("Spellbook").GetComponent<NGUISpellBookScript>();
		
		// Ownership is looked up by the spell's index, which is found from this GameObject's name.
		Bought = gameSettings.HaveSkill(gameSettings.GetSpellIndex(gameObject.name));
		int level = gameSettings.userSettings.level;
		int avail = spellInfo.FindSpellByName(gameObject.name).Avail;
		// A spell unlocks once the player's level reaches its Avail value, so level 5 with Avail 5
		// is available.
		if(level>=avail)
		{
			Available = true;
		}

		UpdateGlow();
	}

	/// <summary>
	/// The ring shows only for unlocked, unbought spells; a cost above current XP gives red, so
	/// cost 300 with 250 XP is red and not affordable, while equal cost and XP is green.
	/// </summary>
	public void UpdateGlow(){
		
		if(Available && !Bought)
		{
			glow.gameObject.SetActiveRecursively(true);
			int userXP = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.currentXP;
			int xpCost = spellInfo.FindSpellByName(gameObject.name).XPCost;
			if(xpCost > userXP)
			{
				glow.spriteName = "SlotRing_Red";
				Afford = false;
				myTooltip = spellInfo.FindSpellByName(this.name).Tooltip4CantAfford;
			}
			else
			{
				glow.spriteName = "SlotRing_Green";
				Afford = true;
				myTooltip = spellInfo.FindSpellByName(this.name).TooltipDisplay;
			}
		}
		else
		{
			glow.gameObject.SetActiveRecursively(false);
			if(Bought)
			{
				myTooltip = spellInfo.FindSpellByName(this.name).OwnedTooltipDisplay;
			}
			else{
				myTooltip = spellInfo.FindSpellByName(this.name).UnAvailableTooltipDisplay;
			}
		}
	}
	/// <summary>
	/// Searches direct children only and returns the first with that name, or null if none matches.
	/// </summary>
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

	void Update()
	{
		if(onToolbar)
		{
			Bought = true;
			// A spell on the toolbar counts as bought, so its locked overlays are removed.
			Destroy(FindChild("FilledSprite (BlackTransparent)"));
			Destroy(FindChild ("BoughtCover"));
			// Resting keeps the slot's collider off; pressing or dragging turns it on so the slot
			// can receive the drop.
			if(!isDragging && !mPressed)
			{
				toolbaritem.collider.enabled = false;
			}
			else
			{
				toolbaritem.collider.enabled = true;
			}

		}
		else
		{
			if(!Bought)
			{
				// Redone every frame so the ring follows XP changes until the spell is bought.
				UpdateGlow();
			}
			if(_id == -1)
				_id = mainScript.getIndex(name);
		}
		if(isDragging)
		{
			background.depth = 20;
		}
		else
		{
			background.depth = 0;
			// StartPos follows the item whenever it is not being dragged, so it holds the last
			// resting place to return to.
			StartPos = target.position;
		}
	}

	void OnTooltip (bool show)
	{
		// Spellbook items show the tooltip chosen by UpdateGlow and toolbar copies a fixed toolbar
		// text; null hides the tooltip.
		if(!onToolbar){
			if (show)
			{
				UITooltip.ShowText(myTooltip);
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
				UITooltip.ShowText(spellInfo.FindSpellByName(this.name).SpellbookToolbarTooltipDisplay);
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
			// Spellbook colliders turned on by OnDrag are turned off again.
			mainScript.DisableAllColliders();
		}
		if(toolbaritem)
		{
			toolbaritem.gameObject.collider.enabled=true;
		}
		
		if(!onToolbar){
			DragDropSurface destination = (UICamera.lastHit.collider != null) ? UICamera.lastHit.collider.gameObject.GetComponent<DragDropSurface>() : null;
			// Over a slot the item snaps straight back, since the slot builds its own copy.
			if(destination != null){
				transform.position = this.StartPos;	
			}
			else
			{
				if(target.position!=StartPos)
				{
					iTween.MoveTo(gameObject, StartPos, .5f);
				}
				else
				{
					// Released where it started counts as a click, which opens the buy box only
					// for an unlocked, affordable, unbought spell.
					if(!Bought && Afford && Available)
					{
						mainScript.currentlybuying=this.gameObject.name;
						mainScript.openBuyBox();
					}
				}
			}
		}
		else
		{
			DragDropSurface destination = (UICamera.lastHit.collider != null) ? UICamera.lastHit.collider.gameObject.GetComponent<DragDropSurface>() : null;
			// Released off every slot: the slot is emptied in the saved toolbar and the copy
			// removed.
			if(destination == null){
				toolbaritem.toolbar.SetToolbarButton((toolbaritem.buttonnumber-1),"",0);
				toolbaritem.gameSettings.SaveGameData();
				Destroy(gameObject);
			}

		}
		mPressed = false;
	}
	
	void OnPress (bool pressed)
	{
		// An unbought spellbook item is stopped with a popup, showing the unlock level when
		// locked, and the press is not recorded.
		if (!toolbaritem && !Bought) {
			if (!Available) {
				mainScript.PopupDisplay ("Spell", "Locked", spellInfo.FindSpellByName (this.name).Avail.ToString ());
				return;
			}

			if (!Afford) {
				mainScript.PopupDisplay ("Spell", "Expensive", "");
				return;
			}
		}

		if(toolbaritem)
		{
			toolbaritem.gameObject.collider.enabled=true;
		}
		if (enabled && NGUITools.GetActive(gameObject) && target != null)
		{	
			if (pressed)
			{
				mPressed = pressed;
				if(toolbaritem)
				{
					toolbaritem.gameObject.collider.enabled = true;
				}
				mLastPos = UICamera.lastHit.point;
				Transform trans = UICamera.currentCamera.transform;
				// The drag plane passes through the pressed point and faces along the panel's
				// rotation or, without a panel, the camera's.
				mPlane = new Plane ((mPanel != null ? mPanel.cachedTransform.rotation : trans.rotation) * Vector3.back, mLastPos);
			}
			else
			{
				Drop ();
			}
		}
	}
	
	void OnDrag (Vector2 deltaPos)
	{
		if (enabled && NGUITools.GetActive(gameObject) && target != null)
		{	
			// Unbought spellbook items do not move.
			if(Bought || onToolbar)
			{ 
				UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
				
				float dist = 0f;
				Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
				
				if (mPlane.Raycast(ray, out dist))
				{
					Vector3 currentPos = ray.GetPoint(dist);
					// The offset is the step between this hit on the plane and the previous one,
					// so the item moves as far as the pointer did.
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
}
