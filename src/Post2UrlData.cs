namespace LannoVel
{
    /// <summary>
    /// One read id waiting to be posted (ExtinputListForm mode 1). The grid makes its two columns
    /// from these properties in this order: the id text, then its status ("" new, "wait"/"waitN"
    /// failed, or the success marker).
    /// </summary>
    public class Post2UrlData
    {
        public string PostData { get; set; }

        public string PostStatus { get; set; }
    }
}
