// Stand-in for Unity's ad service (UnityEngine.Advertisements): not the game's own code. It shows nothing and
// only records that an ad was asked for.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static int requests { get; private set; }
        public static void Show() => requests++;
    }
}
