/// <summary>
/// Holds text, untyped values, bytes and a list of child nodes; assigning to LstC or C appends
/// non-null children to the existing list instead of replacing it.
/// </summary>
public sealed class ACL {
    public System.Object Tag;
    public long p = -1L;
    System.Collections.Generic.List<ACL> _LstC = new System.Collections.Generic.List<ACL>();
    public string text { get; set; }
    public string t { get; set; }
    public System.Object n { get; set; }
    public System.Object k { get; set; }
    public System.Object l { get; set; }
    public byte[] b { get; set; }
    public ACL() {
    }
    public System.Collections.Generic.List<ACL> LstC {
        set { if (value != null) foreach (var d in value) if (d != null) _LstC.Add(d); }
        get { return _LstC; }
    }
    /// <summary>
    /// Write-only: each assignment adds one more child, so assigning twice gives two children.
    /// </summary>
    public ACL C {
        set { if (value != null) _LstC.Add(value); }
    }
}
