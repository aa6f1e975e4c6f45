/*
 * A singleton type that so far holds nothing but a protected constructor.
 */
using XFramework;


public class AdsMgr : XSingleton<AdsMgr>
{

    protected AdsMgr()
    {
  
    }

}
