using System.Collections.Generic;

namespace birthData.Gen_Classes
{
    public class Language
    {
    }

    public class clsLanguage
    {
    }
}
