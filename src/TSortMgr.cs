using System.Collections.Generic;

/// <summary>
/// A table of rows kept sorted by an int key, found by binary search.
/// </summary>
public class TSortMgr<T> {
    List<TSortMgrDataType<T>> mList = new List<TSortMgrDataType<T>>();

    public int Count {
        get { return mList.Count; }
    }

    // Index of iKey, or the bitwise complement of where it would go.
    int Search(int iKey) {
        int aLow = 0, aHigh = mList.Count - 1;
        while (aLow <= aHigh) {
            int aMid = (aLow + aHigh) >> 1;
            int aID = mList[aMid].ID;
            if (aID == iKey)
                return aMid;
            if (aID < iKey)
                aLow = aMid + 1;
            else
                aHigh = aMid - 1;
        }
        return ~aLow;
    }

    // The row's index, or -1 when the key is already there (the row is not added).
    public int Add(int iKey, T iData) {
        int aIdx = Search(iKey);
        if (aIdx >= 0)
            return -1;
        aIdx = ~aIdx;
        TSortMgrDataType<T> aRow;
        aRow.ID = iKey;
        aRow.Data = iData;
        mList.Insert(aIdx, aRow);
        return aIdx;
    }

    // default(T) when the key is missing.
    public T FindData(int iKey) {
        int aIdx = Search(iKey);
        return aIdx >= 0 ? mList[aIdx].Data : default(T);
    }

    public bool IsHave(int iKey) {
        return Search(iKey) >= 0;
    }
}
