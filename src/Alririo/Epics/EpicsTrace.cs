/*
 * Global switches and tags for tracing epics: boolean fields turn tracing on per category, and the
 * Prefix constants are the labels passed along to the trace calls.
 */
namespace Alririo.Epics
{
  public static class EpicsTrace
  {
    /// <summary>
    /// Mutable static fields, false until set, and read when the code that passes them runs.
    /// Examples are Cell when an EpicCell builds its epic, and Publish when SharedInputEpic.Publish
    /// gets no explicit flag.
    /// </summary>
    public static bool Bundle;
    public static bool Cell;
    public static bool Enhance;
    public static bool Merge;
    public static bool On;
    public static bool Publish;
    public static bool Queue;
    public static bool Gantry;
    public static bool Subscribe;
    public static bool Share;
    public static bool Subject;
    public static bool Switch;

    /// <summary>
    /// Flags with the same names as the public Merge and Switch ones, kept apart from them.
    /// </summary>
    public static class Internal
    {
      public static bool Merge;
      public static bool Switch;
    }

    /// <summary>
    /// Short tags; SharedInputEpic uses Share and Publish as its default trace prefixes.
    /// </summary>
    public static class Prefix
    {
      public const string DomPublish = "DOM.PUB";
      public const string DomReturn = "DOM.RET";
      public const string DomSource = "DOM.SRC";
      public const string DomUse = "DOM.USE";
      public const string Amb = "AMB";
      public const string Bundle = "BDL";
      public const string Enhance = "ENH";
      public const string Feedback = "FBK";
      public const string Forward = "FWD";
      public const string Gantry = "GNT";
      public const string Subscribe = "SUB";
      public const string Json = "JSN";
      public const string Merge = "MRG";
      public const string Publish = "PUB";
      public const string Queue = "QUE";
      public const string Select = "SEL";
      public const string Share = "SHR";
      public const string Shunt = "SHT";
      public const string Subject = "SBJ";
      public const string Switch = "SWT";
      public const string CellFusion = "CEL.FUS";
      public const string CellChain = "CEL.CHN";
      public const string CellMerge = "CEL.MRG";
      public const string CellList = "CEL.LST";
    }
  }
}
