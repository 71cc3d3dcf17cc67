/*
 * Serves the elm verb. The constructor uses Skip(1) to drop exactly the first argument before
 * handing the rest to RootCommandOptions. SubcommandOptionsTypes returns one static table that
 * maps each subcommand word to its options class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Execute ELM subcommands")]
  public class ElmRootCommandOptions : RootCommandOptions
  {

    internal const string Verb = "elm";


    public ElmRootCommandOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base(parentOptions, args.Skip (1))
    {
    }


    public override string CommandVerb{
      get { return ElmRootCommandOptions.Verb; }
    }

    protected override Dictionary<string, Type> SubcommandOptionsTypes
    {
      get
      {
        return ElmRootCommandOptions.subcommandOptionsTypes;
      }
    }

    /// <summary>
    /// Keys repeat the Verb constants of the classes that define one, for example run for
    /// ElmCabinetRunOptions, so renaming a verb means changing both places. A duplicate key in this
    /// initializer would make Dictionary throw when the type is first initialized.
    /// </summary>
    private static readonly Dictionary<string, Type> subcommandOptionsTypes =
        new Dictionary<string, Type>()
        {
          { "ping",    typeof (EnginePingElmOptions) },
          { "check",   typeof (EngineCheckElmInteropOptions) },
          { "open",    typeof (EngineOpenElmCabinetOptions) },
          { "close",   typeof (EngineCloseElmCabinetOptions) },
          { "status",  typeof (ElmCabinetGetStatusOptions) },
          { "run",     typeof (ElmCabinetRunOptions) },
          { "create",  typeof (ElmCabinetCreateCaseOptions) },
          { "delete",  typeof (ElmCabinetDeleteCaseOptions) },
          { "release", typeof (ElmCabinetReleaseCompletionOptions) },
          { "notify",  typeof (ElmCabinetNotifyOptions) },
          { "stow",    typeof (ElmCabinetStowOptions) },
          { "merge",   typeof (ElmCabinetMergeOptions) },
          { "log",     typeof (ElmCabinetLogOptions) },
          { "barcode", typeof (ElmBarCode2DOptions) },
        };
  }
}
