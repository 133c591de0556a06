// The PlayerPrefs key names of the game's saved values.
public class KeySave {
	public const string keyGem = "Gem";
	public const string keyLaze = "Laze";
	public const string keyPunch = "Punch";
	public const string keyPower = "Power";
	public const string KeyBomb = "Bomb";
	public const string keyOldTimePlay = "OldTimePlay";
	public const string keyNumSpinGift = "NumSpinGift";
}
