// Stand-in for the loader of packed form resources that this source doesn't carry. It leaves the
// form as InitializeComponent made it.
namespace ldr
{
    public static class c
    {
        public static void load_resources(System.Windows.Forms.Form form)
        {
        }
    }
}
