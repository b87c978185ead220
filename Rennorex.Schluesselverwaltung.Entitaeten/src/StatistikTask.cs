/*
 * Holds a KeyStatistik that can be set only through SetStatistik and read through OwnStatistik,
 * plus a boolean result that can be read and written freely.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  public class StatistikTask
  {
    private KeyStatistik myOwnStatistik;
    private bool myResult;

    public StatistikTask() { }

    public KeyStatistik OwnStatistik { get { return myOwnStatistik; } }

    public bool Result { get { return myResult; } set { myResult = value; } }

    public void SetStatistik(KeyStatistik coll)
    {
      myOwnStatistik = coll;
    }
  }
}
