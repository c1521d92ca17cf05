namespace GSISDataInterface
{
    /// <summary>
    /// One GSIS statistics file as StatXMLInfo reads it: its XML text.
    /// </summary>
    public class GSISFile
    {
        public string Contents { get; set; }
    }
}
