namespace framework_library
{
    /// <summary>
    /// Enumerations shared by the controls.
    /// </summary>
    public static class enums
    {
        /// <summary>
        /// The code types of a procedure, as stored in oMedicalProcedure.codeType.
        /// </summary>
        public enum procedureCodeType
        {
            Standard = 0,
            Consumable = 1,
            Modifier = 2,
            Macro = 3
        }
    }
}
