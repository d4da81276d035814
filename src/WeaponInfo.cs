/// <summary>A weapon of the shop, such as the promo weapon.</summary>
public class WeaponInfo
{
    public long id;
}
