namespace Mibelio.Data.Stories
{
    /// <summary>
    /// Implementations of both story interfaces use this type; members take integer values 0 to 26
    /// by order, so inserting or reordering changes the value of every later member.
    /// </summary>
    public enum StoryType {
        Declaration,
        DeclarationResponse,
        SynchroniseResponse,
        IncapacitiesToWork,
        TakeWorkUpFully,
        Treatments,
        Agreement,
        AnnualSalary,
        Payment,
        AdditionsPerson,
        Absences,
        SpecialCode,
        AccidentDescription,
        SalaryRaise,
        PersonMutated,
        SpecialCoverage,
        OtherEmployers,
        ShortTimeWork,
        DialogMessage,
        Attachment,
        ProcessCtrl,
        Settlement,
        Repayment,
        CoveredDailyAllowance,
        CrossChannelLink,
        ConfigurationSelf,
        ReIncapacityToWorkRequest,
    }
}
