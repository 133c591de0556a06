// The kind of gift a wheel slot gives (the value type of RoundGift._Convert).
public class TypeGift {
}
