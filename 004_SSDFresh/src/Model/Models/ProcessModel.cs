namespace SSDFresh.Model.Models
{
    /// <summary>
    /// One process and the bytes it read and wrote.
    /// </summary>
    public class ProcessModel
    {
        public string Name { get; set; }

        public long BytesRead { get; set; }

        public long BytesWritten { get; set; }
    }
}
