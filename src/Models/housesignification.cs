namespace birthData.Models
{
    public class housesignification
    {
    }
}
