/// <summary>
/// Four integer insets with value equality. Equals compares all four fields and requires the exact
/// same runtime type, and == treats two nulls as equal. The hash is the sum of the fields, so (1,
/// 0, 0, 0) and (0, 1, 0, 0) share hash 1 but still compare unequal.
/// </summary>
[System.Serializable]
public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets( int aTop, int aLeft, int aBottom, int aRight )
	{
		top = aTop;
		left = aLeft;
		bottom = aBottom;
		right = aRight;
	}

	public override int GetHashCode()
	{
		return ( top + left + bottom + right ).GetHashCode();
	}

	public override bool Equals( object obj )
	{
		if( obj == null || GetType() != obj.GetType() )
			return false;

		UniWebViewEdgeInsets aInsets = (UniWebViewEdgeInsets)obj;
		return top == aInsets.top && left == aInsets.left && bottom == aInsets.bottom && right == aInsets.right;
	}

	public static bool operator ==( UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2 )
	{
		if( ReferenceEquals( inset1, null ) )
			return ReferenceEquals( inset2, null );

		return inset1.Equals( inset2 );
	}

	public static bool operator !=( UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2 )
	{
		return !( inset1 == inset2 );
	}
}
