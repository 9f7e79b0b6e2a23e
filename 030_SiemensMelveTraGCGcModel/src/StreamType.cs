namespace Siemens.MelveTra.GC.GcModel
{
    /// <summary>
    /// Kind of stream a run belongs to; it is combined with the run flags of a stream/method pair.
    /// A sample stream adds no flag of its own, so the default run type stays an unknown-sample run.
    /// </summary>
    public enum StreamType
    {
        SAMPLE = 0
    }
}
