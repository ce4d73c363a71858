namespace birthData.AstroClasses
{
    /// <summary>
    /// Results kept in Application.Current.Properties under the names of these members.
    /// </summary>
    public class clsAstroLogic
    {
        /// <summary>The reply of Pred/getDashaPhal (pgAntarDashaPhal).</summary>
        public string DashaPhalResult { get; set; }
    }
}
