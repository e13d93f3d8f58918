/*
 * Holds the shop catalogue and the player's banana and heart balances, keeping every persistent
 * value in ProfileManager. Start instantiates the hat and parachute prefabs, resolves the equipped
 * hat and parachute, then calls Initialize, which builds the remaining item lists once, sorts hats
 * and parachutes by discounted price and starts the Unibiller billing service. The lookup and
 * count methods scan these arrays linearly, so they depend on Start or Initialize having filled
 * them. updateItemPosition lays out whichever list is current in the scroll view and keeps its
 * spring panel within bounds.
 */
using UnityEngine;
using System;

public class ShopManager : Singleton<ShopManager>
{
	/// <summary>
	/// Each value is cast to ProfileData by getItemLevel and useItem, so these numbers must match
	/// the profile slots that hold each item's level or amount.
	/// </summary>
	public enum Items
	{
		Rainbow_Banana = 125,
		Toucan = 126,
		Magnet = 127,
		Boar = 128,
		giraffe = 129,
		Glide = 130,
		Turtle = 131,
		Treasure = 132,
		Snake = 133,
		OneUp = 134,
		SimpleBoost = 135,
		DoubleBoost = 136,
		FullPowerBar = 137,
		WaterBounce = 138,
		DoubleBanana = 139,
		BananaDash = 140,
	}
	
	/// <summary>
	/// Each prefab is instantiated once under the shop, and the components found in its children
	/// become the catalogue arrays below.
	/// </summary>
	public GameObject HatsPrefab;
	public GameObject ParachutesPrefab;
	public GameObject PowerUpsPrefab;
	public GameObject UtilitiesPrefab;
	public GameObject HeartBundlesPrefab;
	public GameObject BananaBundlesPrefab;
	public GameObject SuperPowersPrefab;
	
	/// <summary>
	/// _hats and _parachutes are filled in Start; every other array here is filled in Initialize.
	/// </summary>
	[HideInInspector]
	public Hat[] _hats;																
	[HideInInspector]
	public Parachute[] _parachutes;													
	[HideInInspector]
	public Item[] _powerUps;																
	[HideInInspector]
	public Item[] _utilities;														
	[HideInInspector]
	public BananaBundle[] _bananaBundles;											
	[HideInInspector]
	public HeartBundle[] _heartBundles;												
	[HideInInspector]
	public BananaBundle[] _noFreeBananaBundles;									
	[HideInInspector]
	public HeartBundle[] _noFreeHeartBundles;										
	[HideInInspector]	
	public SuperPower[] _superPowers;												
	
	/// <summary>
	/// Becomes true only when Unibiller reports a SUCCESS ready state.
	/// </summary>
	[HideInInspector]
	public bool _canPurchase	= false;	

	[HideInInspector] 
	public GameObject lastShopVisited;
	
	public GameObject Discount;
	
	/// <summary>
	/// Kept by updateItemPosition so that later calls without a list, and setShopItemsDirty, act on
	/// the last list laid out.
	/// </summary>
	[HideInInspector] 
	public Item[] currentList;
	public UIScrollView scroller;
	
	/// <summary>
	/// Makes Initialize return at once after its first full run, so prefabs are instantiated and
	/// the billing handler attached a single time.
	/// </summary>
	bool _isShopInitialized	= false;

	/// <summary>
	/// Reads the stored level or amount by reinterpreting the enum value as a profile slot.
	/// </summary>
	public int getItemLevel(Items item)
	{
		return ProfileManager.getData((ProfileData)(int)item);
	}
	
	/// <summary>
	/// Subtracts the absolute value of times, so a negative count still consumes; if the result
	/// would drop below zero nothing is written. Example: level 2 and times 3 give -1, leaving the
	/// level at 2.
	/// </summary>
	public void useItem(Items item, int times=1)
	{
		int newLevel = getItemLevel(item)-Math.Abs(times);
		if(newLevel >= 0){
			ProfileManager.setData((ProfileData)(int)item, newLevel);
		}
	}
	
	/// <summary>
	/// Counts items not yet bought whose discounted price the current banana balance covers; with
	/// 300 bananas and unbought items priced 250 and 400, the count is 1.
	/// </summary>
	public int getItemsAvailableCount(Item[] items){
		int bananas = Singleton<ShopManager>.Instance.currentBananas();
		int count = 0;
		for(int i=0; i < items.Length; i++){
			Item item = items[i];
			if(!item.isBought() && bananas >= item.getDiscountPrice()){
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Bundles are not part of this total.
	/// </summary>
	public int getAllItemsAvailableCount(){
		int count = 0;
		count += getItemsAvailableCount(_hats);
		count += getItemsAvailableCount(_parachutes);	
		count += getItemsAvailableCount(_powerUps);	
		count += getItemsAvailableCount(_utilities);	
		count += getItemsAvailableCount(_superPowers);	
		return count;
	}
	
	/// <summary>
	/// Either list may hold power-ups or utilities, so both arrays are searched with both casts;
	/// returns null when nothing matches.
	/// </summary>
	public Item getItem(Items item)
	{
		for(int i=0; i < _powerUps.Length; i++){
			PowerUp pu = _powerUps[i] as PowerUp;
			if(pu != null && pu.itemID == item){
				return pu;
			}
			Utility ut = _powerUps[i] as Utility;
			if(ut != null && ut.utilityId == item){
				return ut;
			}
		}
		
		for(int i=0; i < _utilities.Length; i++){
			PowerUp pu = _utilities[i] as PowerUp;
			if(pu != null && pu.itemID == item){
				return pu;
			}
			Utility ut = _utilities[i] as Utility;
			if(ut != null && ut.utilityId == item){
				return ut;
			}
		}
		return null;
	}
	
	public Hat getHat( Hats hat )
	{
		for ( int i = 0; i < _hats.Length; i++ )
		{
			Hat h = _hats[i];
			if ( h.hatIndex == hat ) {
				return h;
			}
		}
		return null;
	}
	
	public Parachute getParachute( Parachutes parachute )
	{
		for ( int i = 0; i < _parachutes.Length; i++ )
		{
			Parachute p = _parachutes[i];
			if ( p.parachuteIndex == parachute ) {
				return p;
			}
		}
		return null;
	}
	
	/// <summary>
	/// An IAP counts as bought when its profile slot holds any positive value.
	/// </summary>
	public int countBoughtIAPS(IAP[] iapList)
	{
		int count = 0;
		for ( int i = 0; i < iapList.Length; i++ )
		{
			if(ProfileManager.getData(iapList[i].profileIndex) > 0){
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Sums levels rather than items: two power-ups at levels 3 and 1 give 4. Entries that are not
	/// PowerUp are skipped in both lists.
	/// </summary>
	public int countBoughtPowerups()
	{
		int count = 0;
		for ( int i = 0; i < _powerUps.Length; i++ )
		{
			PowerUp pu = _powerUps[i] as PowerUp;		
			if(pu != null){
				count += pu.getCurrentLevel();
			}
		}
		
		for ( int i = 0; i < _utilities.Length; i++ )
		{
			PowerUp pu = _utilities[i] as PowerUp;		
			if(pu != null){
				count += pu.getCurrentLevel();
			}
		}
		return count;
	}
	
	/// <summary>
	/// Sums utility amounts from both lists, skipping entries that are not Utility.
	/// </summary>
	public int countBoughtUtilities()
	{
		int count = 0;
		
		for ( int i = 0; i < _utilities.Length; i++ )
		{
			Utility ut = _utilities[i] as Utility;		
			if(ut != null){
				count += ut.getAmmount();
			}
		}
		
		for ( int i = 0; i < _powerUps.Length; i++ )
		{
			Utility ut = _powerUps[i] as Utility;		
			if(ut != null){
				count += ut.getAmmount();
			}
		}
		return count;
	}
	
	public int countBoughtHats()
	{
		int count = 0;
		for ( int i = 0; i < _hats.Length; i++ )
		{
			if(_hats[i].isBought()){
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// BasicParachute is left out of the count even when owned.
	/// </summary>
	public int countBoughtParachutes()
	{
		int count = 0;
		for ( int i = 0; i < _parachutes.Length; i++ )
		{
			if(_parachutes[i].isBought() && _parachutes[i].parachuteIndex != Parachutes.BasicParachute ){
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Sets the profile slot of the first super power whose key compares equal to the name to 1;
	/// returns false when no key matches.
	/// </summary>
	public bool applyPurchaseOfIAPNamed(string name)
	{
		for(int i = 0; i < _superPowers.Length; i++)
		{
			SuperPower power = _superPowers[i];
			if(name.CompareTo(power.iapKey) == 0){
				ProfileManager.setData(power.profileIndex,1);
				return true;
			}
		}		
		return false;
	}
	
	/// <summary>
	/// Hats and parachutes are loaded here, ahead of Initialize, because updateEquipment reads
	/// them; parenting the new objects under the shop means they are destroyed with it.
	/// </summary>
	private void Start(){
		GameObject hatsObj = Instantiate( HatsPrefab ) as GameObject;
		GameObject parachutesObj = Instantiate( ParachutesPrefab ) as GameObject;
		hatsObj.transform.parent = gameObject.transform;
		parachutesObj.transform.parent = gameObject.transform;			
		// Passing true includes components on inactive children.
		_hats = hatsObj.GetComponentsInChildren<Hat>(true);
		_parachutes = parachutesObj.GetComponentsInChildren<Parachute>(true);
		updateEquipment();
	
		Initialize ();
	}
	
	public void Initialize(){
		if(_isShopInitialized){
			return;
		}
		GameObject powerUpsObj = Instantiate( PowerUpsPrefab ) as GameObject;
		GameObject utilitiesObj = Instantiate( UtilitiesPrefab ) as GameObject;
		GameObject heartBundlesObj = Instantiate( HeartBundlesPrefab ) as GameObject;
		GameObject bananaBundlesObj = Instantiate( BananaBundlesPrefab ) as GameObject;
		GameObject superPowersObj = Instantiate( SuperPowersPrefab ) as GameObject;
	
		powerUpsObj.transform.parent = gameObject.transform;
		utilitiesObj.transform.parent = gameObject.transform;
		heartBundlesObj.transform.parent = gameObject.transform;
		bananaBundlesObj.transform.parent = gameObject.transform;
		superPowersObj.transform.parent = gameObject.transform;
		_powerUps = powerUpsObj.GetComponentsInChildren<Item>(true);
		_utilities = utilitiesObj.GetComponentsInChildren<Item>(true);
		_heartBundles = heartBundlesObj.GetComponentsInChildren<HeartBundle>(true);
		_bananaBundles = bananaBundlesObj.GetComponentsInChildren<BananaBundle>(true);
		_superPowers = superPowersObj.GetComponentsInChildren<SuperPower>(true);
		
		// Copies every bundle except the first; each prefab needs at least one bundle, or the
		// array length becomes -1. Example: four banana bundles give a three-element array holding
		// entries 1 to 3.
		_noFreeBananaBundles = new BananaBundle[_bananaBundles.Length-1];
		_noFreeHeartBundles = new HeartBundle[_heartBundles.Length-1];
		for(int i=0; i < _bananaBundles.Length-1; i++)
			_noFreeBananaBundles[i] = _bananaBundles[i+1];
		for(int i=0; i < _heartBundles.Length-1; i++)
			_noFreeHeartBundles[i] = _heartBundles[i+1];
			
		// Orders hats, and parachutes below, by ascending discounted price. After this sort, index
		// 0 is the cheapest parachute, which equipDefaultParachuteIfNoneEquipped falls back to;
		// the call made from Start runs before the sort and uses child order.
		Array.Sort(_hats, delegate(Hat obj1, Hat obj2) {
			return (int)(obj1.getDiscountPrice() - obj2.getDiscountPrice());
		});
		
		Array.Sort(_parachutes, delegate(Parachute obj1, Parachute obj2) {
			return (int)(obj1.getDiscountPrice() - obj2.getDiscountPrice());
		});
	
		// The discount object is shown when the profile's megaSaleItem slot is non-zero.
		Discount.SetActive(megaSaleActive());
	
		// Register for billing events.
		Unibiller.onBillerReady += (state) => { 
			if(state == UnibillState.SUCCESS){
				_canPurchase = true;
			}
		};
		// _canPurchase stays false unless the ready handler attached above sees SUCCESS.
		Unibiller.Initialise (null);
		_isShopInitialized = true;
	}
	
	/// <summary>
	/// If several hats report equipped, the last one in array order becomes current; with none, the
	/// hat manager is given null.
	/// </summary>
	public void updateEquipment()
	{
		bool hatEquipped = false;
		for(int i=0; i < _hats.Length; i++){
			var hat = _hats[i];
			if(hat.isEquipped()){
				hatEquipped = true;
				Singleton<HatManager>.Instance.setCurrentHat(hat);
			}
		}
		
		if(!hatEquipped){
			Singleton<HatManager>.Instance.setCurrentHat(null);
		}
		equipDefaultParachuteIfNoneEquipped();
	}
	
	/// <summary>
	/// With no parachute equipped, the first array entry is equipped; if several are equipped, the
	/// last one in array order becomes current.
	/// </summary>
	public void equipDefaultParachuteIfNoneEquipped(){
		bool parachuteEquipped = false;
		for(int i=0; i < _parachutes.Length; i++){
			var parachute = _parachutes[i];
			if(parachute.isEquipped()){
				parachuteEquipped = true;
				Singleton<ParachuteManager>.Instance.setCurrentParachute( parachute );
			}
		}
		
		if(!parachuteEquipped){
			Parachute parachute = _parachutes[0];			
			parachute.equip();
		}
	}
	
	/// <summary>
	/// Moves the scroll view to the given y and shifts the panel's clip offset the opposite way
	/// from Constants.scrollContentStartY; position 100 gives a clip y of scrollContentStartY minus
	/// 100.
	/// </summary>
	public void setScrollPosition(float position){	
		Vector3 pos = scroller.transform.localPosition;
		scroller.transform.localPosition = new Vector3(pos.x,position,pos.z);
		scroller.panel.clipOffset = new Vector2(pos.x,-position + Constants.scrollContentStartY);
	}

	/// <summary>
	/// A null list re-lays out currentList; a non-null list becomes the new currentList.
	/// </summary>
	public void updateItemPosition( Item[] list=null)
	{
		if(list == null){
			list = currentList;
		}else{
			currentList = list;
		}
		
		// Items stack downward from y 174, each advancing by its height minus one (boxspace). Two
		// closed items 100 tall sit at 174 and 75, leaving y at -24.
		float y = 174f;
		bool reSpring = false;	
		float startY = y;
		float scrollMin = 0;
		float width = 0;
	
		for (int i = 0; i < list.Length; i++){
			Vector3 pos = new Vector3(-6.0f, y, 0.0f);
			Item item = list[i];
			item.gameObject.transform.localPosition = pos; 
			int boxspace = 1;
			// An open bar takes its closed height plus the open section; backing A is resized to
			// that span and re-centred, and reSpring switches the clamping below to the top-only
			// case.
			if(item.getBarItem().isOpen()){
				y -= item.getBarItem().BackGround.localSize.y + item.getBarItem().BackGroundOpenB.localSize.y/2.0f + item.getBarItem().openBarPosition - item.getBarItem().BackGround.localSize.y/2.0f;			
				y += boxspace;			
				int openHeight = (int)(item.getBarItem().BackGround.localSize.y/2.0f + Mathf.Abs(item.getBarItem().openBarPosition) + item.getBarItem().BackGroundOpenB.localSize.y/2.0f);
				
				item.getBarItem().BackGroundOpenA.SetDimensions((int)item.getBarItem().BackGroundOpenA.localSize.x, openHeight);
				item.getBarItem().BackGroundOpenA.transform.localPosition = new Vector3(0,-87f+(332f-openHeight)/2f,0);
				
				reSpring = true;
			}else{
				y -= item.getBarItem().BackGround.localSize.y;
				y += boxspace;
			}
			// scrollMin records the lowest y reached and width the widest background; together
			// they size the scroll container's collider.
			scrollMin = Math.Min(scrollMin,y);			
			width = Math.Max(width,item.getBarItem().BackGround.localSize.x);
		}			
		BoxCollider2D collider = GuiController.Instance.getScrollContainer().GetComponent<BoxCollider2D>();
		// The collider spans from the start y down to scrollMin; with scrollMin -24 the height is
		// 198 and the centre y is 174 - 99 + 78 = 153.
		float colliderHeight = Mathf.Abs(scrollMin - startY);
		collider.size = new Vector2(width, colliderHeight);
		collider.center = new Vector2(54f , startY - colliderHeight/2.0f + 78f);
		// With no open bar, content extent is measured from every BarItem under the scroller, and
		// the spring panel targets max when scrolled beyond it, or the content offset when below
		// scrollContentStartY.
		if(!reSpring){
			SpringPanel p = ShopManager.Instance.scroller.GetComponent<SpringPanel>();		
			if(p != null){
				Vector3 scrollPosition = ShopManager.Instance.scroller.transform.localPosition;
				float scrollTotalMin = 0;
				float scrollTotalMax = 0;
				BarItem[] barItems = ShopManager.Instance.scroller.GetComponentsInChildren<BarItem>();
				for(int i = 0; i < barItems.Length; i++){
					scrollTotalMin = Mathf.Min(barItems[i].transform.localPosition.y-barItems[i].BackGround.localSize.y/2.0f,scrollTotalMin);
					scrollTotalMax = Mathf.Max(barItems[i].transform.localPosition.y+barItems[i].BackGround.localSize.y/2.0f,scrollTotalMax);
				}
				
				float scrollTotalHeight = Mathf.Abs(scrollTotalMax-scrollTotalMin);
				// Content height minus visible height plus the offset: 900 of content in a 500
				// view with offset 0 limits the position to 400.
				float max = scrollTotalHeight - ShopManager.Instance.scroller.panel.GetViewSize().y + Constants.GUI_SCROLL_CONTENT_OFFSET_Y;
				if (scrollPosition.y > max)	{
					p.target = new Vector3(p.target.x, max, p.target.z);
					p.enabled = true;
				}else if (scrollPosition.y < Constants.scrollContentStartY){
					p.target = new Vector3(p.target.x, Constants.GUI_SCROLL_CONTENT_OFFSET_Y, p.target.z);
					p.enabled = true;
				}
			}
		}else{
			// With an open bar only the lower bound is enforced.
			SpringPanel p = ShopManager.Instance.scroller.GetComponent<SpringPanel>();
			Vector3 scrollPosition = ShopManager.Instance.scroller.transform.localPosition;
			
			if(p != null){			
				if (scrollPosition.y < Constants.GUI_SCROLL_CONTENT_OFFSET_Y)
				{
					p.target = new Vector3(p.target.x, Constants.GUI_SCROLL_CONTENT_OFFSET_Y, p.target.z);
					p.enabled = true;
				}
			}
		}
	}
	
	public int currentBananas(){
		return ProfileManager.getData(ProfileData.bananaCurrent);
	}
	
	/// <summary>
	/// Credits both the spendable balance and the lifetime total, then marks the info bar for
	/// redraw.
	/// </summary>
	public void addBananas(int ammount){
		ProfileManager.addData (ProfileData.bananaCurrent, ammount);
		ProfileManager.addData (ProfileData.bananaTotal, ammount);
		Singleton<GuiController>.Instance.setDirtyInfoBar();	
	}
	
	/// <summary>
	/// Returns false and writes nothing when the balance would go negative; the lifetime total is
	/// never reduced.
	/// </summary>
	public bool substractBananas(int amount){
		int points = currentBananas ();
		if(points-amount >= 0){
			ProfileManager.setData (ProfileData.bananaCurrent, points-amount);							
			Singleton<GuiController>.Instance.setDirtyInfoBar();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Hearts are acquired minus used; a negative result is clamped to zero and repaired by setting
	/// used equal to acquired, then saved.
	/// </summary>
	public int currentHearts(){
		int heartAcquired = ProfileManager.getData(ProfileData.goldenHeartAcquired);
		int goldenHearts = heartAcquired - ProfileManager.getData(ProfileData.goldenHeartUsed);
		
		if(goldenHearts < 0){
			goldenHearts = 0;		
			ProfileManager.setData(ProfileData.goldenHeartUsed, heartAcquired);
			ProfileManager.saveData();
		}

		return goldenHearts;	
	}
	
	/// <summary>
	/// Negative amounts are ignored; only the acquired count grows, and no save is made here.
	/// </summary>
	public void addHearts(int amount){
		if(amount < 0){
			return;
		}
		
		int heartAcquired = ProfileManager.getData(ProfileData.goldenHeartAcquired) + amount;
		ProfileManager.setData(ProfileData.goldenHeartAcquired, heartAcquired);
		Singleton<GuiController>.Instance.setDirtyInfoBar();
	}
	
	/// <summary>
	/// Spending raises the used count rather than lowering acquired, resets usedVideoPromoHeart to
	/// 0 and saves. Negative amounts or an insufficient balance return false with nothing changed.
	/// </summary>
	public bool substractHearts(int amount){
		if(amount < 0){
			return false;
		}
		
		if(currentHearts() >= amount){
			int heartUsed = ProfileManager.getData(ProfileData.goldenHeartUsed);
			
			//Log Event First 5 Golden Heart used
			if(heartUsed < 5 && heartUsed+amount >= 5){
				Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.Use_First_5_GoldenHearts);
				
				// Google Analytics
				int runs = ProfileManager.getData(ProfileData.timesPlayed);
				AnalyticsManager.instance.RegisterEvent("Engagement", "Use First 5 GoldenHearts",
				                              "Number of runs when it happened", runs);
			}
		
			heartUsed += amount;			
			ProfileManager.setData(ProfileData.usedVideoPromoHeart,0);
			ProfileManager.setData(ProfileData.goldenHeartUsed, heartUsed);
			ProfileManager.saveData();
			Singleton<GuiController>.Instance.setDirtyInfoBar();
			return true;
		}
		return false;
	}
	
	public bool megaSaleActive()
	{
		bool ret = ProfileManager.getData(ProfileData.megaSaleItem) != 0;
		return ret;
	}
	
	/// <summary>
	/// Returns null when no super power uses this profile slot.
	/// </summary>
	public SuperPower getSuperPower(ProfileData id){
		for(int i=0; i < _superPowers.Length; i++){
			SuperPower p = _superPowers[i];
			if(p.profileIndex == id){
				return p;
			}
		}
		
		return null;
	}

	public HeartBundle getHeartBundle( ProfileData id )
	{
		for ( int i = 0; i < _heartBundles.Length; i++ )
		{
			HeartBundle b = _heartBundles[i];
			if ( b.profileIndex == id )
				return b;
		}
		return null;
	}
	
	/// <summary>
	/// Relies on currentList having been set by updateItemPosition.
	/// </summary>
	public void setShopItemsDirty()
	{
		for(int i=0; i < currentList.Length; i++){			
			currentList[i].getBarItem().Dirt();
		}
	}
}
