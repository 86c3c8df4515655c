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
