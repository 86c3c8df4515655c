/// <summary>
/// Enumerator-shaped contract with MoveNext, an untyped GetCurrent, and Reset.
/// </summary>
internal interface IDeviceQuery
{
    bool MoveNext();

    object GetCurrent();

    void Reset();
}
