namespace birthData.Models
{
    /// <summary>
    /// The reply of Pred/getLalkitabPred; its member names are the keys under which the pages
    /// keep the two parts in Application.Current.Properties.
    /// </summary>
    public class clsLalKitabPrediction
    {
        public string allPrediction { get; set; }
        public string combinationPrediction { get; set; }
    }
}
