/// <summary>
/// Groups a label, a GuidRecord, a list of vl items and an int-keyed read-only byte payload.
/// </summary>
internal sealed class PendingRequest
{
  private string label=null;

  private GuidRecord record=null;

  private readonly System.Collections.Generic.List<vl> items=new System.Collections.Generic.List<vl>();

  private System.Collections.Generic.KeyValuePair<int,System.ReadOnlyMemory<byte>> payload;

}
