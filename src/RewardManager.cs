/*
 * Runs a mission-driven reward track whose position and counters live in the player profile rather
 * than in this object. Each completed mission raises a counter, and on the third one checkReward
 * grants the entry at the current index of rewardList and clears the counter. Advancing to the
 * next entry is a separate step, setNextReward, which wraps at the end and skips entries that
 * would give nothing new. The score multiplier is kept at 1 or above and only ever rises.
 */
using UnityEngine;

public class RewardManager : Singleton<RewardManager> {
    /// <summary>
    /// Missions needed per reward; getRewardProgress divides by it, so 2 missions report about
    /// 0.67.
    /// </summary>
    public const int COMPLETED_MISSIONS_FOR_REWARD = 3;
    public enum RewardType {
        Multiplier,
        Banana,
        GoldenHeart,
        Utility,
        HatUnlock,
        ParachuteUnlock
    }

    /// <summary>
    /// One track entry; amount is the multiplier value, banana, heart or utility count, and data
    /// holds the enum of the item for Utility, HatUnlock and ParachuteUnlock.
    /// </summary>
    public struct Reward {
        public RewardType type;
        public int amount;
        public object data;
        public Reward(RewardType type,int amount) {
            this.type = type;
            this.amount = amount;
            this.data = null;
        }
        public Reward(RewardType type,int amount,object data) {
            this.type = type;
            this.amount = amount;
            this.data = data;
        }
    }

    public GuiRewardPopup rewardPopup;
    
    
    /// <summary>
    /// 71 entries, indices 0 to 70. Banana, GoldenHeart and Utility entries are never skipped by
    /// setNextReward, which is what ends its recursion.
    /// </summary>
    public RewardManager.Reward[] rewardList = new Reward[] {
        new Reward(RewardType.Multiplier,2),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.Multiplier,3),
        new Reward(RewardType.GoldenHeart,1),
        new Reward(RewardType.Utility,2,ShopManager.Items.SimpleBoost),
        new Reward(RewardType.Multiplier,4),
        new Reward(RewardType.HatUnlock,1,Hats.SonGokong),
        new Reward(RewardType.Multiplier,5),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.Multiplier,6),
        new Reward(RewardType.GoldenHeart,1),
        new Reward(RewardType.Multiplier,7),
        new Reward(RewardType.Utility,2,ShopManager.Items.SimpleBoost),
        new Reward(RewardType.Multiplier,8),
        new Reward(RewardType.ParachuteUnlock,1,Parachutes.DragonKongZ),
        new Reward(RewardType.Multiplier,9),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.Multiplier,10),
        new Reward(RewardType.GoldenHeart,1),
        new Reward(RewardType.Multiplier,11),
        new Reward(RewardType.Utility,2,ShopManager.Items.BananaDash),
        new Reward(RewardType.Multiplier,12),
        new Reward(RewardType.HatUnlock,1,Hats.MiningHelmet),
        new Reward(RewardType.Multiplier,13),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.Multiplier,14),
        new Reward(RewardType.GoldenHeart,1),
        new Reward(RewardType.Multiplier,15),
        new Reward(RewardType.Utility,1,ShopManager.Items.OneUp),
        new Reward(RewardType.Multiplier,16),
        new Reward(RewardType.ParachuteUnlock,1,Parachutes.ChewingGumBubble),
        new Reward(RewardType.Multiplier,17),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.Multiplier,18),
        new Reward(RewardType.GoldenHeart,1),
        new Reward(RewardType.Multiplier,19),
        new Reward(RewardType.Utility,2,ShopManager.Items.BananaDash),
        new Reward(RewardType.Multiplier,20),
        new Reward(RewardType.HatUnlock,1,Hats.Arr),
        new Reward(RewardType.Multiplier,21),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.Multiplier,22),
        new Reward(RewardType.GoldenHeart,1),
        new Reward(RewardType.Multiplier,23),
        new Reward(RewardType.Utility,1,ShopManager.Items.OneUp),
        new Reward(RewardType.Multiplier,24),
        new Reward(RewardType.ParachuteUnlock,1,Parachutes.PirateFlag),
        new Reward(RewardType.Multiplier,25),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.Multiplier,26),
        new Reward(RewardType.GoldenHeart,1),
        new Reward(RewardType.Multiplier,27),
        new Reward(RewardType.Utility,2,ShopManager.Items.BananaDash),
        new Reward(RewardType.Multiplier,28),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.Multiplier,29),
        new Reward(RewardType.GoldenHeart,1),
        new Reward(RewardType.Multiplier,30),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.Utility,5,ShopManager.Items.SimpleBoost),
        new Reward(RewardType.HatUnlock,1,Hats.Irresistable),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.GoldenHeart,1),
        new Reward(RewardType.Utility,5,ShopManager.Items.BananaDash),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.GoldenHeart,1),        
        new Reward(RewardType.Utility,2,ShopManager.Items.BananaDash),
        new Reward(RewardType.Banana,2000),
        new Reward(RewardType.GoldenHeart,1),
        new Reward(RewardType.Utility,5,ShopManager.Items.DoubleBanana),
        new Reward(RewardType.HatUnlock,1,Hats.KingKong)
    };

	private RewardManager() {
	}
    
    /// <summary>
    /// Passing 0 grants nothing but rewrites a stored multiplier below 1 as 1.
    /// </summary>
    public void initRewardManager() {
        this.setBestMultiplier(0);
    }

    /// <summary>
    /// Clamps the stored index into the list, so a stored -3 reads as 0 and 100 reads as 70.
    /// </summary>
    public int getCurrentRewardIndex() {
        return Mathf.Min(Mathf.Max(ProfileManager.getData(ProfileData.currentRewardIndex), 0), this.rewardList.Length - 1);
    }

    private void setCurrentRewardIndex(int value) {
        ProfileManager.setData(ProfileData.currentRewardIndex, value, true);
    }

    public RewardManager.Reward getCurrentReward() {
        return rewardList[getCurrentRewardIndex()];
    }

    public int getCompletedMissionsSinceReward() {
        return ProfileManager.getData(ProfileData.completedMissionsSinceReward);
    }

    /// <summary>
    /// Grants at most one reward per call: adding 7 to 0 gives one reward and the count resets to
    /// 0, not to 4.
    /// </summary>
    public void addCompletedMission(int amount = 1) {
        ProfileManager.addData(ProfileData.completedMissionsSinceReward, amount, true);
        checkReward();
    }

    public void resetCompletedMissions() {
        ProfileManager.setData(ProfileData.completedMissionsSinceReward, 0, true);
    }

    public float getRewardProgress() {
        int value = getCompletedMissionsSinceReward();
        return ((float)value/(float)COMPLETED_MISSIONS_FOR_REWARD);
    }

    /// <summary>
    /// Applies the current reward once enough missions have been completed
    /// </summary>
    public void checkReward() {
        int value = getCompletedMissionsSinceReward();
        if(value >= COMPLETED_MISSIONS_FOR_REWARD) {
            applyCurrentReward();
        }
    }

    /// <summary>
    /// Grants the entry at the current index without moving the index; setNextReward does that
    /// separately.
    /// </summary>
    private void applyCurrentReward() {
        RewardManager.Reward reward = getCurrentReward();
        switch(reward.type) {
            case RewardType.Banana:
                ShopManager.Instance.addBananas(reward.amount);
                break;
            case RewardType.GoldenHeart:
                ShopManager.Instance.addHearts(reward.amount);
                break;
            case RewardType.HatUnlock:
                // Unlocks by marking the item's profile slot as bought rather than by a shop
                // purchase.
                ProfileManager.setData(ShopManager.Instance.getHat((Hats)(int)reward.data).profileIndex, (int)Item.ItemStatus.BOUGHT, false);
                break;
            case RewardType.ParachuteUnlock:
                ProfileManager.setData(ShopManager.Instance.getParachute((Parachutes)(int)reward.data).profileIndex, (int)Item.ItemStatus.BOUGHT, false);
                break;
            case RewardType.Multiplier:
                this.setBestMultiplier(reward.amount);
                break;
            case RewardType.Utility:
                // The entry grants nothing unless the shop item found is a Utility; its stock is
                // raised by amount.
                Utility u = ShopManager.Instance.getItem((ShopManager.Items)(int)reward.data) as Utility;
                if(u != null) {
                    ProfileManager.addData(u.profileIndex, reward.amount, false);
                }
                break;
        }

        // Reset and reward count run for every type, including a Utility that granted nothing.
        this.resetCompletedMissions();
        ProfileManager.addData(ProfileData.receivedRewards, 1, true);
    }

    /// <summary>
    /// Keeps the largest of the new value, the stored value and 1: stored 5 with input 3 stays 5.
    /// </summary>
    private void setBestMultiplier(int multiplier) {
        int current = getMultiplier();
        ProfileManager.setData(ProfileData.scoreMultiplier, Mathf.Max(1, Mathf.Max(multiplier, current)), true);
    }

    /// <summary>
    /// Stored values below 1, such as a fresh profile's 0, read as 1.
    /// </summary>
    public int getMultiplier() {
        int mul = ProfileManager.getData(ProfileData.scoreMultiplier);
        if(mul < 1) mul = 1;
        return mul;
    }

    /// <summary>
    /// Moves to the next entry and, through recursion, past any hat or parachute already bought and
    /// any multiplier not above the current one.
    /// </summary>
    public void setNextReward() {
        int index = getCurrentRewardIndex() + 1;
        // From index 70 the sum is 71, equal to Length, so it wraps to 0.
        if(index >= this.rewardList.Length) {
            setCurrentRewardIndex(index - this.rewardList.Length);
        }
        else {
            setCurrentRewardIndex(index);
        }

        // Reads the entry back through the clamped getter before checking it.
        RewardManager.Reward reward = getCurrentReward();
        switch(reward.type) {
            case RewardType.HatUnlock:
                Hat h = ShopManager.Instance.getHat((Hats)(int)reward.data);
                if(h.isBought()) {
                    this.setNextReward();
                }
                break;
            case RewardType.ParachuteUnlock:
                Parachute p = ShopManager.Instance.getParachute((Parachutes)(int)reward.data);
                if(p.isBought()) {
                    this.setNextReward();
                }
                break;
            case RewardType.Multiplier:
                int mul = getMultiplier();
                // Example: multiplier 30 after a wrap to index 0 (M2) skips, since 2 <= 30, and
                // stops on index 1, a Banana.
                if(reward.amount <= mul) {
                    this.setNextReward();
                }
                break;
        }
    }

    /// <summary>
    /// True when the hat appears anywhere in the track as a reward, even after it was bought.
    /// </summary>
    public bool isHatLocked(Hats hat) {
        for(int i = 0; i < this.rewardList.Length; i++) {
            RewardManager.Reward r = this.rewardList[i];
            if(r.type == RewardType.HatUnlock && ((Hats)(int)r.data) == hat) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same scan as isHatLocked, matching ParachuteUnlock entries against the parachute.
    /// </summary>
    public bool isParachuteLocked(Parachutes parachute) {
        for(int i = 0; i < this.rewardList.Length; i++) {
            RewardManager.Reward r = this.rewardList[i];
            if(r.type == RewardType.ParachuteUnlock && ((Parachutes)(int)r.data) == parachute) {
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// Opens the popup and plays the shop buy sound; applyCurrentReward does not call it.
    /// </summary>
    public void showRewardPopup() {
        this.rewardPopup.open();
        SoundManager.Instance.playSound(GuiController.Instance.buySound,false);
    }
}
