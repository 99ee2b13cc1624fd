/*
 * Holds extra item properties read from a JSON string. Keys missing from the JSON fall back to
 * empty strings, version 1 and lockDefault 0. Clone copies person, version, basicType and
 * colorType into a fresh instance.
 */
using System;
using System.Collections;
using LitJson;

public class GeniricPropertyDataExtension
{
	public string person;
	public int version;

	public string basicType;
	public string colorType;

    public string tag;

    public string scene;
    public int lockDefault;

    /// <summary>
    /// default contructor, used to clone
    /// </summary>
    public GeniricPropertyDataExtension()
	{
	}

	public GeniricPropertyDataExtension(string pId)
	{
        // A null or empty id returns before parsing, so string fields stay null and version stays
        // 0, not the JSON default of 1.
        if (string.IsNullOrEmpty(pId))
        {
            return;
        }
		// The cast to IDictionary lets each key be checked before it is read. For example,
		// {"person":"a"} gives person "a", version 1 and an empty tag.
		JsonData data = JsonMapper.ToObject(pId);
		person = ((IDictionary)data).Contains("person") ? data["person"].GetString() : string.Empty;
		version = ((IDictionary)data).Contains("version") ? (int)data["version"] : 1;

		basicType = ((IDictionary)data).Contains("basicType") ? data["basicType"].GetString() : string.Empty;
		colorType = ((IDictionary)data).Contains("colorType") ? data["colorType"].GetString() : string.Empty;

        tag = ((IDictionary)data).Contains("tag") ? data["tag"].GetString() : string.Empty;

        scene = ((IDictionary)data).Contains("scene") ? data["scene"].GetString() : string.Empty;
        lockDefault = ((IDictionary)data).Contains("lockDefault") ? (int)data["lockDefault"] : 0;
    }

    /// <summary>
    /// With System imported, Object here is System.Object, so callers must cast the result back to
    /// this type.
    /// </summary>
    public Object Clone()
    {
        var prop = new GeniricPropertyDataExtension();
        prop.person = person;
        prop.version = version;
        prop.basicType = basicType;
        prop.colorType = colorType;

        return prop;
    }

    public override string ToString()
    {
        return string.Format("[ExtensionPropertyData: Id={0}, Type={1}]", "id", "type");
    }
}
