/*
 * Enumerations for the zlib code: block progress, compress or decompress direction, strategy,
 * internal deflate speed levels, flush kinds and stream format.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum BlockState
    {
        NeedMore,
        BlockDone,
        FinishStarted,
        FinishDone
    }

    public enum CompressionMode
    {
        Compress,
        Decompress
    }

    public enum CompressionStrategy
    {
        Default,
        Filtered,
        HuffmanOnly
    }

    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }

    public enum FlushType
    {
        None,
        Partial,
        Sync,
        Full,
        Finish
    }

    internal enum ZlibStreamFlavor
    {
        /// <summary>
        /// These members start at 1950 rather than zero, so a default(ZlibStreamFlavor) of 0
        /// matches none of them.
        /// </summary>
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }
}
