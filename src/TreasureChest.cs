/*
 * Chest pickup that, when picked, spawns a row of banana pickups whose value depends on the
 * Treasure shop item level. It then shows the open sprite in place of the closed one. If the
 * power-up manager disallows the chest at init, both sprites are hidden and _picked is set, so
 * checkPick never fires for that spawn.
 */
using UnityEngine;

public class TreasureChest : Pickup
{
	private const float CHEST_SIZE = 1f;
	public SpriteRenderer openSpriteRenderer;
	
	public override void reset ()
	{
		// The open sprite is hidden before the base reset re-enables the closed one.
		openSpriteRenderer.enabled = false;
		base.reset ();
	}
	
	public override void onInit ()
	{
		base.onInit();
		
		if(!Singleton<PowerupManager>.Instance.canShowTreasureChest())
		{
			openSpriteRenderer.enabled = false;
			spriteRenderer.enabled = false;
			_picked = true;
		}
	}
	
	public override void objectUpdate ()
	{
		if(!checkUpdate())
			return;
	}
	
	protected override void onPick()
	{
        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.OpenChest);
		int totalBananas = 0;
		int itemLevel = Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.Treasure);
        int bananaCount = 1;
		// Level 0 spawns one banana worth 0, and levels 1 to 4 spawn five bananas sharing 100 to
		// 400. Any other level keeps the initial 0 total and one banana.
		switch(itemLevel)
		{
			case 0:
				totalBananas = 0;
                bananaCount = 1;
				break;
				
			case 1:
				totalBananas = 100;
                bananaCount = 5;
				break;
				
			case 2:
				totalBananas = 200;
                bananaCount = 5;
				break;
				
			case 3:
				totalBananas = 300;
                bananaCount = 5;
				break;
			case 4:
				totalBananas = 400;
                bananaCount = 5;
	            break;
		}
		float min = -CHEST_SIZE / 2;
		
		// The bananas are spaced across CHEST_SIZE starting at -0.5. With five bananas the step is
		// 0.2, giving offsets -0.5, -0.3, -0.1, 0.1 and 0.3. Each banana is worth totalBananas /
		// bananaCount by integer division, so 300 gives 60.
		float increment = CHEST_SIZE / bananaCount;
		
		for(int i = 0; i < bananaCount; i++)
		{
            float xOffset = min + increment * i;
            Singleton<ObjectManager>.Instance.onPickBanana(_cachedTransform.position + new Vector3(xOffset, 0, 0), totalBananas / bananaCount, true);
		}
		
		openSpriteRenderer.enabled = true;
		spriteRenderer.enabled = false;

        // Stats record one chest and the level's full banana total.
        GameStats.addValue(Stats.COLLISION_WITH_TREASURE, 1);
        GameStats.addValue(Stats.GRABBED_BANANAS_TREASURE, totalBananas);
	}
}
