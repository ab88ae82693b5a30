/*
 * Compares the version tag saved in UpdataTypeVer.xml with CSystem.Ver; on a mismatch it deletes
 * and recreates the downloaded-update folder, then always saves the current tag.
 */
using UnityEngine;
using System.IO;

public struct TVerData {
    public string Ver;
    public TVerData(string iVer) {
        this.Ver = iVer;
    }
}

public static class GCheckVer {
    public static void Init() {
        TVerData VerData = XmlSaveLoad<TVerData>.LoadXml(cVerDataName);

        // No saved tag yet: it is seeded with the current version, so a first run keeps the folder
        // untouched.
        if (VerData.Ver == null) {
            Debug.Log("creat VerData");
            VerData = new TVerData(CSystem.Ver);
            VerData.Ver = CSystem.Ver;
        }

        if (VerData.Ver != CSystem.Ver) {
            Debug.Log("Delete UpData");

            string filepath = CSystem.cSavePath + "/" + GAssetDLoad.sSavePath + "/";
            if (Directory.Exists(filepath)) {
                Directory.Delete(filepath, true);
            }
            Directory.CreateDirectory(filepath);

            VerData.Ver = CSystem.Ver;
        }

        XmlSaveLoad<TVerData>.SaveXML(cVerDataName, VerData);
    }

    const string cVerDataName = "UpdataTypeVer.xml";
}
