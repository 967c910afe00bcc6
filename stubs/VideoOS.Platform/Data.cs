// Stand-in for the video platform's SDK (VideoOS.Platform.Data): event types and event data.
using System;
using System.Collections.Generic;

namespace VideoOS.Platform.Data
{
    public class EventGroup
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
    }

    public class EventType
    {
        public Guid GroupID { get; set; }
        public Guid ID { get; set; }
        public string Message { get; set; }
        public Guid DefaultSourceKind { get; set; }
        public List<Guid> SourceKinds { get; set; }
    }

    public class EventSource
    {
        public FQID FQID { get; set; }
        public string Name { get; set; }
    }

    public class EventHeader
    {
        public Guid ID { get; set; }
        public string Class { get; set; }
        public string Type { get; set; }
        public DateTime Timestamp { get; set; }
        public string Message { get; set; }
        public Guid MessageId { get; set; }
        public string Name { get; set; }
        public EventSource Source { get; set; }
        public string CustomTag { get; set; }
    }

    public class EventData
    {
        public EventHeader EventHeader { get; set; }
    }
}
