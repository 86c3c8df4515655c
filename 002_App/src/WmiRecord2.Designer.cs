[global::System.CodeDom.Compiler.GeneratedCodeAttribute("mgmtclassgen", "")]
internal sealed partial class WmiRecord2 : global::System.ComponentModel.Component
{
    private static global::System.Management.ManagementScope staticManagementScope;

    private WmiRecordProperties privateSystemProperties;

    private global::System.Management.ManagementObject embeddedObject;

    private bool isEmbedded;

    private global::System.Management.ManagementBaseObject _PrivilegedClassInfo;

    private global::System.Management.ManagementBaseObject classInstance;

    private bool _IsClass;

    public WmiRecord2()
    {
        InitializeObject(null, null, null);
    }

    public WmiRecord2(string keyValue)
    {
        InitializeObject(null, new global::System.Management.ManagementPath(CreatePath(keyValue)), null);
    }

    public WmiRecord2(global::System.Management.ManagementScope mgmtScope, string keyValue)
    {
        InitializeObject(mgmtScope, new global::System.Management.ManagementPath(CreatePath(keyValue)), null);
    }

    // Use this constructor to construct object from an already established ManagementPath
    public WmiRecord2(global::System.Management.ManagementPath ManagementPath, global::System.Management.ObjectGetOptions OptionsParam)
    {
        InitializeObject(null, ManagementPath, OptionsParam);
    }

    // Use this constructor to construct object from an already established ManagementPath
    public WmiRecord2(global::System.Management.ManagementScope ManagementScope, global::System.Management.ManagementPath ManagementPath)
    {
        InitializeObject(ManagementScope, ManagementPath, null);
    }

    // Use this constructor to construct object from an already established ManagementPath
    public WmiRecord2(global::System.Management.ManagementPath ManagementPath)
    {
        InitializeObject(null, ManagementPath, null);
    }

    // Use this constructor to construct object from an already established ManagementPath
    public WmiRecord2(global::System.Management.ManagementScope ManagementScope, global::System.Management.ManagementPath ManagementPath, global::System.Management.ObjectGetOptions OptionsParam)
    {
        InitializeObject(ManagementScope, ManagementPath, OptionsParam);
    }

    // Constructs a wrapper around a ManagementObject
    public WmiRecord2(global::System.Management.ManagementObject theObject)
    {
        InitializeObject();
        if (CheckIfProperClass(theObject))
        {
            embeddedObject = theObject;
            privateSystemProperties = new WmiRecordProperties(embeddedObject);
            classInstance = embeddedObject;
        }
        else
        {
            throw new global::System.ArgumentException("Specified Object is not of the correct type.");
        }
    }

    // Constructs a wrapper around a ManagementBaseObject
    public WmiRecord2(global::System.Management.ManagementBaseObject theObject)
    {
        InitializeObject();
        if (CheckIfProperClass(theObject))
        {
            _PrivilegedClassInfo = theObject;
            privateSystemProperties = new WmiRecordProperties(theObject);
            classInstance = _PrivilegedClassInfo;
            _IsClass = true;
        }
        else
        {
            throw new global::System.ArgumentException("Specified Object is not of the correct type.");
        }
    }
}

internal partial class WmiRecord2
{
    internal const string CreatedWmiNamespace = @"root\virtualization\v2";

    internal const string CreatedClassName = "Msvm_ResourceAllocationSettingData";

    private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
    {
        InitializeObject();
        if (path != null && !WmiHelpers.IsClass(mgmtScope, path, getOptions, CreatedClassName))
        {
            throw new global::System.ArgumentException("Specified Object is not of the correct type.");
        }

        embeddedObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
        privateSystemProperties = new WmiRecordProperties(embeddedObject);
        classInstance = embeddedObject;
    }

    private void InitializeObject()
    {
        isEmbedded = true;
        _IsClass = false;
    }

    private static string CreatePath(string keyValue)
        => WmiHelpers.KeyPath(CreatedWmiNamespace + ":" + CreatedClassName, "InstanceID", keyValue);

    private bool CheckIfProperClass(System.Management.ManagementBaseObject theObject) => WmiHelpers.IsClass(theObject, CreatedClassName);

    public System.Management.ManagementBaseObject LateBoundObject => classInstance;

    public System.Management.ManagementScope Scope => embeddedObject?.Scope;

    public System.Management.ManagementPath GetPath() => embeddedObject?.Path;

    public void CommitObject() => embeddedObject?.Put();

    public static WmiRecordCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        => new(WmiHelpers.GetInstances(mgmtScope, CreatedWmiNamespace, CreatedClassName, condition));

    public string InstanceId => (string)classInstance["InstanceID"];
}
