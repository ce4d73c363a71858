/*
 * Plain two-string container shaped for a JSON reply.
 */
namespace birthData
{
	public class clsResponse
	{
		public string Response { get; set; }
		public string Result { get; set; }
    }
}
