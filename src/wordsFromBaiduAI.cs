/// <summary>
/// Data shape for one recognized text item: its words and a top, left, width, height box.
/// </summary>
public class wordsFromBaiduAI
{
    public string words { get; set; }
    public locationFromBaiduAI location { get; set; }
}
public class locationFromBaiduAI
{
    public int top { get; set; }
    public int left { get; set; }
    public int width { get; set; }
    public int height { get; set; }
}
