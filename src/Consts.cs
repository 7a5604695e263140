/*
 * Mouse button indices in the numbering used by Unity's Input.GetMouseButton calls.
 */
namespace Assets.Scripts
{
    public static class Consts
    {
        public static int LeftMouseButton = 0;
        public static int RightMouseButton = 1;
    }
}
