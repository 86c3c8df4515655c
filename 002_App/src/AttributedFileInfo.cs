internal sealed partial class AttributedFileInfo : DescriptorBase {
    
    private System.IO.FileAttributes attributes;
    
    internal EnumKind Kind;
    
    public override string ToString() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(ResourceStrings.tds(114846452));
        builder.Append(EnumHelper.erj(this.Kind)).Append(' ');
        builder.Append(this.ehp());
        return builder.ToString();
    }
}
