using System;

namespace Common
{
    /// <summary>
    /// Immutable description of one save or export: which object goes where and in what form.
    /// </summary>
    public class ObjectSaveInfo
    {
        public ObjectSaveInfo(int appId, ExportObjectType objectType, int sourceId,
                              int targetId, ExportTargetType targetType)
        {
            this.ApplicationId = appId;
            this.ObjectType = objectType;
            this.SourceId = sourceId;
            this.TargetId = targetId;
            this.TargetType = targetType;
        }

        public int ApplicationId { get; private set; }
        public ExportObjectType ObjectType { get; private set; }

        /// <summary>
        /// ID of the source object which is to be saved.
        /// For example, while saving stream, SourceId specifies the stream ID which should be saved
        /// </summary>
        public int SourceId { get; private set; }

        /// <summary>
        /// ID of the object in which source object is to be saved.
        /// For example, while saving stream, TargetId specifies the sequence ID where the stream should be saved.
        /// </summary>
        public int TargetId { get; private set; }
        /// <summary>
        /// Selects the destination kind: analyzer, binary file or XML file.
        /// </summary>
        public ExportTargetType TargetType { get; private set; }
    }

}
