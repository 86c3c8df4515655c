using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
internal sealed class ManagedItemView : ConnectionOptions
{

    private ManagementTarget target;

    private BaseHandler handler;

    public ManagedItemView(ManagementTarget aElementName, BaseHandler aEventType)
    {
        target = aElementName;
        handler = aEventType;
    }

    public override string ToString()
    {
        ManagedItemView aObject = this;
        string aString = aObject.target.ToString();
        return aString;
    }


    private sealed class PointerHandle : NativeHandleBase
    {
        private readonly unsafe VolumeStatus* status;

        public unsafe PointerHandle(ref VolumeStatus aSource)
        {
            status = (VolumeStatus*)System.Runtime.CompilerServices.Unsafe.AsPointer<VolumeStatus>(ref aSource);
        }

    }
}
