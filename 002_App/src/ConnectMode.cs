/// <summary>
/// Generation of a virtual machine; other than G1 it is written as the number ending the VM's
/// sub-type.
/// </summary>
internal enum ConnectMode
{
    G1 = 1,
    G2 = 2,
}
