/// <summary>
/// Bits of KeepData.EverMark (bits 1, 2 and 6 are the jewel store's first refill, first small pack and 150
/// banner): the one-time store bundles bought ever, after which their sale lists are not asked for again.
/// </summary>
public enum eMark
{
	SHOP_토르_STARTBUNDLE_EVER = 3,
	SHOP_기사_EVEN_ADVENTUREBUNDLE = 4,
}
