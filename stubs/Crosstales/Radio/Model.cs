// Stand-in for Crosstales Radio's models (Crosstales.Radio.Model): a station and the record (title)
// its stream is playing.
namespace Crosstales.Radio.Model
{
    public class RadioStation
    {
        public string Name = string.Empty;
        public string Url = string.Empty;
    }

    public class RecordInfo
    {
        public string Title = string.Empty;
        public string Artist = string.Empty;
    }
}
