/*
 * Runs command lines through RootCommandOptions.Create with one shared context and checks the
 * options that come out: a subcommand's prefix, arguments and converted option values, the
 * failures that throw CommandLineException with usage text, which command lines yield an internal
 * action, and how configurations are named.
 */
using System;
using System.IO;
using Quanotra.Swissdec.Transmitter;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// How a command line becomes options, as the server parses it.
    /// </summary>
    public class CommandLineTests
    {
        private static readonly CommandContextOptions Context = new CommandContextOptions("source", Guid.NewGuid().ToString("N"), Path.GetTempPath());

        /// <summary>
        /// For a group such as elm, SubcommandOptions is itself a RootCommandOptions, so the tests
        /// cast it and read its SubcommandOptions to reach the leaf options.
        /// </summary>
        private static ICommandOptions Parse(params string[] args) => RootCommandOptions.Create(args, Context).SubcommandOptions;

        [Fact]
        public void SubcommandOptionsAreParsedWithTheirGroupPrefix()
        {
            // Worked example: "-p debugpatch" gives the configuration Elm.DebugPatch, and
            // "--port=5000" sets port 5000 on the consumer URI.
            var open = (EngineOpenElmCabinetOptions)((RootCommandOptions)Parse("elm", "open", "cab", "--cr=auto", "--ri=manual", "-p", "debugpatch", "--cab=x", "--port=5000")).SubcommandOptions;

            Assert.Equal(" swissdec elm open", open.CommandPrefix);
            Assert.Equal(new[] { "cab" }, open.Arguments);
            Assert.Equal(Quanotra.Swissdec.Services.CompletionKind.Auto, open.CompletionKind);
            Assert.Equal(Quanotra.Swissdec.Services.ResultIntegrationServiceKind.Manual, open.ResultIntegrationServiceKind);
            Assert.Equal("Elm.DebugPatch", open.DefaultCaseSettings.Configuration.ToString());
            Assert.Equal("x", open.CabinetReferenceId);
            Assert.Equal(5000, open.ConsumerUri.Port);
            Assert.Equal(Context.CurrentWorkingDirectory, open.CurrentWorkingDirectory);
        }

        /// <summary>
        /// The first value of each row is a fragment of the expected message; the rest become the
        /// command line through params.
        /// </summary>
        [Theory]
        [InlineData("unknown option --bogus", "elm", "open", "cab", "--bogus")]
        [InlineData("Could not convert string `never'", "elm", "open", "cab", "--cr=never")]
        [InlineData("Too many arguments", "elm", "status", "a", "b")]
        public void BadCommandLinesThrowWithUsage(string message, params string[] args)
        {
            var e = Assert.Throws<CommandLineException>(() => Parse(args));

            Assert.Contains(message, e.Message);
            Assert.Contains("Usage:", e.Message);
        }

        [Fact]
        public void HelpAndGroupsWithoutSubcommandRunInTheClient()
        {
            var root = RootCommandOptions.Create(new[] { "elm", "-h" }, Context);

            // An internal action is returned for "elm -h" and for the bare group "kle", but not
            // for "elm close".
            Assert.NotNull(root.GetInternalAction(new[] { "elm", "-h" }, false, false));
            Assert.NotNull(RootCommandOptions.Create(new[] { "kle" }, Context).GetInternalAction(new[] { "kle" }, false, false));
            Assert.Null(RootCommandOptions.Create(new[] { "elm", "close" }, Context).GetInternalAction(new[] { "elm", "close" }, false, false));
        }

        [Fact]
        public void ConfigurationsAreNamedByTheirFirstDeclaredAlias()
        {
            // With "--dsep=," the operand "1,5" parses to 1.5m, and "refappsnext" yields the name
            // Elm.DebugNext.
            var check = (EngineCheckInteropOptions)((RootCommandOptions)Parse("elm", "check", "-p", "refappsnext", "--dsep=,", "--op2=1,5")).SubcommandOptions;

            Assert.Equal("Elm.DebugNext", check.Configuration.ToString());
            Assert.Equal(1.5m, check.Operand2);
            Assert.Equal(",", check.DecimalSeparator);
        }
    }
}
