using System.Runtime.CompilerServices;



internal partial struct CompositeKey
{
    private int state;

    private readonly byte kind;

    public CompositeKey(int aState, byte aType)
    {
        SetState(aState);
        kind = aType;
    }

    private void SetState(int aState)
    {
        state = aState;
    }

    private readonly int GetState()
    {
        return state;
    }

    private readonly bool IsEqual(CompositeKey aEvent)
    {
        return state == aEvent.state && kind == aEvent.kind;
    }

    public override bool Equals(object other)
    {
        if (other is CompositeKey)
        {
            CompositeKey aEvent = (CompositeKey)other;
            return IsEqual(aEvent);
        }

        return false;
    }

    public static bool operator ==(CompositeKey aFirst, CompositeKey aSecond)
    {
        CompositeKey aSource1 = aSecond;
        return aFirst.IsEqual(aSource1);
    }

    public static bool operator !=(CompositeKey aFirst, CompositeKey aSecond)
    {
        CompositeKey aSource = aFirst;
        return !(aSource == aSecond);
    }

    public override int GetHashCode()
    {
        return GetState().GetHashCode();
    }

    public override string ToString()
    {
        return GetState().ToString();
    }
}
