using System.ComponentModel;
using System.Reflection;

internal sealed partial class ReflectedPropertyDescriptor : PropertyDescriptor
{
    private readonly Func<object?, object?>? objectresolver;

    private readonly PropertyInfo propertyInfo;

    public ReflectedPropertyDescriptor(PropertyInfo propertyInfo, Func<object?, object?>? objectresolver)
        : base(new ReflectedMemberDescriptor(propertyInfo))
    {
        this.propertyInfo = propertyInfo;
        this.objectresolver = objectresolver;
    }

    public ReflectedPropertyDescriptor(PropertyInfo propertyInfo)
        : base(new ReflectedMemberDescriptor(propertyInfo))
    {
        this.propertyInfo = propertyInfo;
    }

    public static IEnumerable<PropertyDescriptor> GetPropertyDescriptors(Type type, Func<object?, object?>? objectresolver)
        => type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Select(propertyInfo => new ReflectedPropertyDescriptor(propertyInfo, objectresolver));

    public override Type ComponentType => this.GetType();

    public override bool IsReadOnly => !propertyInfo.CanWrite;

    public override Type PropertyType => propertyInfo.PropertyType;

    public override string ToString()
        => DisplayName;

    public override bool CanResetValue(object component)
    {
        return false;
    }

    public override object? GetValue(object? component)
    {
        component = objectresolver is null ? component : objectresolver(component);

        if (component is null)
        {
            return null;
        }

        return propertyInfo.GetValue(component);
    }

    public override void ResetValue(object component)
    {
        throw new NotSupportedException();
    }

    public override void SetValue(object? component, object? value)
    {
        component = objectresolver is null ? component : objectresolver(component);

        if (component is null)
        {
            return;
        }

        propertyInfo.SetValue(component, value);
    }

    public override bool ShouldSerializeValue(object component)
    {
        return false;
    }
}
