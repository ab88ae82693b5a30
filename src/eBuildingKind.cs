/// <summary>
/// Guild building kinds: MainCastle is 0, followed by Weapon, Pharmacy, Military and Wine.
/// </summary>
public enum eBuildingKind
{
    MainCastle,
    Weapon,
    Pharmacy,
    Military,
    Wine
}
