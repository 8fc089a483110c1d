using System;

namespace Model.User
{
    /// <summary>
    /// The meta layer's clock, in unix seconds (UTC).
    /// </summary>
    public class MetaTime
    {
        public long UnixTimestamp => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
