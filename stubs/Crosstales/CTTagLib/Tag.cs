// Stand-in for the TagLib copy Crosstales ships as CTTagLib: a record's tag, read by TagLibSharp.
namespace CTTagLib
{
    public class Tag
    {
        public string Title { get; private set; }
        public string JoinedPerformers { get; private set; }

        internal Tag() { }

        internal Tag(TagLib.Tag tag)
        {
            if (tag == null) return;
            Title = tag.Title;
            JoinedPerformers = tag.JoinedPerformers;
        }
    }
}
