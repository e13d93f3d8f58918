/// <summary>
/// Something worn on the gorilla; equip and unequip report whether the change was made.
/// </summary>
public interface Equipable
{
	bool isEquipped();
	bool equip();
	bool unequip();
}
