namespace AstroClass
{
    public partial class Dasavimyogini
    {
    }
}
