/// <summary>
/// One per parachute1..parachute17 profile slot: value N-1 pairs with parachuteN in the shop
/// catalogue. BasicParachute, the default, is 0, which ShopManager.countBoughtParachutes leaves out.
/// Underlying type int, as for Hats.
/// </summary>
public enum Parachutes
{
	BasicParachute,
	DragonKongZ,
	ChewingGumBubble,
	PirateFlag,
	Parachute5,
	Parachute6,
	Parachute7,
	Parachute8,
	Parachute9,
	Parachute10,
	Parachute11,
	Parachute12,
	Parachute13,
	Parachute14,
	Parachute15,
	Parachute16,
	Parachute17
}
