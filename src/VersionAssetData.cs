/*
 * Holds one asset entry's ID, path, MD5 text and integer size, each behind a plain get/set
 * property over a private field.
 */
using System.IO;
using System.Xml.Serialization;


public class VersionAssetData
{
#region Fields
   
    private string idField;
    private string pathField;
    private string md5Field;
    private string versionField;
    private int sizeField;
#endregion
	
#region Instance
/// <summary>
/// Leaves the strings null and Size at zero until they are set.
/// </summary>
public VersionAssetData()
{
}
#endregion
public string ID {
    get {
        return idField;
    }
    set {
        idField = value;
    }
}
public string Path {
    get {
        return pathField;
    }
    set {
        pathField = value;
    }
}

public string Md5 {
    get {
        return md5Field;
    }
    set {
        md5Field = value;
    }
}

public int Size {
    get {
        return sizeField;
    }
    set {
        sizeField = value;
    }
}
}
