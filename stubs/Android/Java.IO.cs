// Stand-in of Mono.Android's Java.IO namespace: a file is a path on this machine.
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        readonly string path;

        public File(string path)
        {
            this.path = path;
        }

        public override string ToString()
        {
            return path;
        }
    }
}
