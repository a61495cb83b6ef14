using System.Buffers;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.JavaScript;
using System.Runtime.Versioning;
using System.Text.Json;
using System.Diagnostics.CodeAnalysis;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    // =====================================================================
    // AUTO-GENERATED. DO NOT EDIT.
    // =====================================================================

    /// <summary>Tape codec for <see cref="global::JalviVan.SpawnJS.JSObjects.IDBObjectStoreCreateOptions"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_IDBObjectStoreCreateOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.IDBObjectStoreCreateOptions>
    {
        private readonly JSPocoMember<Union<string, string[]>> _w0 = new JSPocoMember<Union<string, string[]>>();
        private readonly JSPocoMember<bool?> _w1 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<Union<string, string[]>> _r0 = new JSPocoMember<Union<string, string[]>>();
        private readonly JSPocoMember<bool?> _r1 = new JSPocoMember<bool?>();
        /// <summary>Initializes a new instance of the <see cref="Codec_JalviVan_SpawnJS_JSObjects_IDBObjectStoreCreateOptions"/> class.</summary>
        public Codec_JalviVan_SpawnJS_JSObjects_IDBObjectStoreCreateOptions()
            : base(new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("KeyPath"),
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("AutoIncrement"),
            }, new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("KeyPath"),
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("AutoIncrement"),
            })
        {
        }

        /// <summary>Writes each member onto the tape, or an absent marker when unset — see <see cref="JSPocoCodec{T}.WriteMembers"/>.</summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.IDBObjectStoreCreateOptions value)
        {
            var w0 = value.KeyPath;
            if (w0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, w0); }
            var w1 = value.AutoIncrement;
            if (!w1.HasValue) { tape.WriteAbsent(); } else { _w1.Write(tape, w1); }
        }

        /// <summary>The schemas of the read members (see <see cref="JSPocoCodec{T}.ReadMemberSchemas"/>).</summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema };
        }

        /// <summary>Creates a new instance and sets each member read from the tape that has a value (<see cref="JSPocoCodec{T}.ReadMembers"/>).</summary>
        public override JalviVan.SpawnJS.JSObjects.IDBObjectStoreCreateOptions ReadMembers(ref JSTapeReader reader)
        {
            var tape___value = new JalviVan.SpawnJS.JSObjects.IDBObjectStoreCreateOptions();
            var r0 = _r0.Read(ref reader);
            if (r0 != null) { tape___value.KeyPath = r0; }
            var r1 = _r1.Read(ref reader);
            if (r1.HasValue) { tape___value.AutoIncrement = r1; }
            return tape___value;
        }
    }

    /// <summary>Tape codec for <see cref="global::JalviVan.SpawnJS.JSObjects.IDBDatabaseTransactionOptions"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_IDBDatabaseTransactionOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.IDBDatabaseTransactionOptions>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        /// <summary>Initializes a new instance of the <see cref="Codec_JalviVan_SpawnJS_JSObjects_IDBDatabaseTransactionOptions"/> class.</summary>
        public Codec_JalviVan_SpawnJS_JSObjects_IDBDatabaseTransactionOptions()
            : base(new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Durability"),
            }, new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Durability"),
            })
        {
        }

        /// <summary>Writes each member onto the tape, or an absent marker when unset — see <see cref="JSPocoCodec{T}.WriteMembers"/>.</summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.IDBDatabaseTransactionOptions value)
        {
            var w0 = value.Durability;
            if (w0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, w0); }
        }

        /// <summary>The schemas of the read members (see <see cref="JSPocoCodec{T}.ReadMemberSchemas"/>).</summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema };
        }

        /// <summary>Creates a new instance and sets each member read from the tape that has a value (<see cref="JSPocoCodec{T}.ReadMembers"/>).</summary>
        public override JalviVan.SpawnJS.JSObjects.IDBDatabaseTransactionOptions ReadMembers(ref JSTapeReader reader)
        {
            var tape___value = new JalviVan.SpawnJS.JSObjects.IDBDatabaseTransactionOptions();
            var r0 = _r0.Read(ref reader);
            if (r0 != null) { tape___value.Durability = r0; }
            return tape___value;
        }
    }

    /// <summary>Tape codec for <see cref="global::JalviVan.SpawnJS.JSObjects.IDBObjectStoreCreateIndexOptions"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_IDBObjectStoreCreateIndexOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.IDBObjectStoreCreateIndexOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _w1 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r0 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<bool?> _r1 = new JSPocoMember<bool?>();
        /// <summary>Initializes a new instance of the <see cref="Codec_JalviVan_SpawnJS_JSObjects_IDBObjectStoreCreateIndexOptions"/> class.</summary>
        public Codec_JalviVan_SpawnJS_JSObjects_IDBObjectStoreCreateIndexOptions()
            : base(new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Unique"),
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("MultiEntry"),
            }, new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Unique"),
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("MultiEntry"),
            })
        {
        }

        /// <summary>Writes each member onto the tape, or an absent marker when unset — see <see cref="JSPocoCodec{T}.WriteMembers"/>.</summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.IDBObjectStoreCreateIndexOptions value)
        {
            var w0 = value.Unique;
            if (!w0.HasValue) { tape.WriteAbsent(); } else { _w0.Write(tape, w0); }
            var w1 = value.MultiEntry;
            if (!w1.HasValue) { tape.WriteAbsent(); } else { _w1.Write(tape, w1); }
        }

        /// <summary>The schemas of the read members (see <see cref="JSPocoCodec{T}.ReadMemberSchemas"/>).</summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema };
        }

        /// <summary>Creates a new instance and sets each member read from the tape that has a value (<see cref="JSPocoCodec{T}.ReadMembers"/>).</summary>
        public override JalviVan.SpawnJS.JSObjects.IDBObjectStoreCreateIndexOptions ReadMembers(ref JSTapeReader reader)
        {
            var tape___value = new JalviVan.SpawnJS.JSObjects.IDBObjectStoreCreateIndexOptions();
            var r0 = _r0.Read(ref reader);
            if (r0.HasValue) { tape___value.Unique = r0; }
            var r1 = _r1.Read(ref reader);
            if (r1.HasValue) { tape___value.MultiEntry = r1; }
            return tape___value;
        }
    }

    /// <summary>Tape codec for <see cref="global::JalviVan.SpawnJS.JSObjects.IdleOptions"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_IdleOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.IdleOptions>
    {
        private readonly JSPocoMember<long?> _w0 = new JSPocoMember<long?>();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.AbortSignal> _w1 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.AbortSignal>();
        private readonly JSPocoMember<long?> _r0 = new JSPocoMember<long?>();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.AbortSignal> _r1 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.AbortSignal>();
        /// <summary>Initializes a new instance of the <see cref="Codec_JalviVan_SpawnJS_JSObjects_IdleOptions"/> class.</summary>
        public Codec_JalviVan_SpawnJS_JSObjects_IdleOptions()
            : base(new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Threshold"),
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Signal"),
            }, new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Threshold"),
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Signal"),
            })
        {
        }

        /// <summary>Writes each member onto the tape, or an absent marker when unset — see <see cref="JSPocoCodec{T}.WriteMembers"/>.</summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.IdleOptions value)
        {
            var w0 = value.Threshold;
            if (!w0.HasValue) { tape.WriteAbsent(); } else { _w0.Write(tape, w0); }
            var w1 = value.Signal;
            if (w1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, w1); }
        }

        /// <summary>The schemas of the read members (see <see cref="JSPocoCodec{T}.ReadMemberSchemas"/>).</summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema };
        }

        /// <summary>Creates a new instance and sets each member read from the tape that has a value (<see cref="JSPocoCodec{T}.ReadMembers"/>).</summary>
        public override JalviVan.SpawnJS.JSObjects.IdleOptions ReadMembers(ref JSTapeReader reader)
        {
            var tape___value = new JalviVan.SpawnJS.JSObjects.IdleOptions();
            var r0 = _r0.Read(ref reader);
            if (r0.HasValue) { tape___value.Threshold = r0; }
            var r1 = _r1.Read(ref reader);
            if (r1 != null) { tape___value.Signal = r1; }
            return tape___value;
        }
    }

    /// <summary>Tape codec for <see cref="global::JalviVan.SpawnJS.JSObjects.InkPresenterParam"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_InkPresenterParam : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.InkPresenterParam>
    {
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.Element> _w0 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.Element>();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.Element> _r0 = new JSPocoMember<global::JalviVan.SpawnJS.JSObjects.Element>();
        /// <summary>Initializes a new instance of the <see cref="Codec_JalviVan_SpawnJS_JSObjects_InkPresenterParam"/> class.</summary>
        public Codec_JalviVan_SpawnJS_JSObjects_InkPresenterParam()
            : base(new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("PresentationArea"),
            }, new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("PresentationArea"),
            })
        {
        }

        /// <summary>Writes each member onto the tape, or an absent marker when unset — see <see cref="JSPocoCodec{T}.WriteMembers"/>.</summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.InkPresenterParam value)
        {
            var w0 = value.PresentationArea;
            if (w0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, w0); }
        }

        /// <summary>The schemas of the read members (see <see cref="JSPocoCodec{T}.ReadMemberSchemas"/>).</summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema };
        }

        /// <summary>Creates a new instance and sets each member read from the tape that has a value (<see cref="JSPocoCodec{T}.ReadMembers"/>).</summary>
        public override JalviVan.SpawnJS.JSObjects.InkPresenterParam ReadMembers(ref JSTapeReader reader)
        {
            var tape___value = new JalviVan.SpawnJS.JSObjects.InkPresenterParam();
            var r0 = _r0.Read(ref reader);
            if (r0 != null) { tape___value.PresentationArea = r0; }
            return tape___value;
        }
    }

    /// <summary>Tape codec for <see cref="global::JalviVan.SpawnJS.JSObjects.InkPresenterStyle"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_InkPresenterStyle : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.InkPresenterStyle>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<float?> _w1 = new JSPocoMember<float?>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<float?> _r1 = new JSPocoMember<float?>();
        /// <summary>Initializes a new instance of the <see cref="Codec_JalviVan_SpawnJS_JSObjects_InkPresenterStyle"/> class.</summary>
        public Codec_JalviVan_SpawnJS_JSObjects_InkPresenterStyle()
            : base(new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Color"),
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Diameter"),
            }, new string[]
            {
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Color"),
                global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Diameter"),
            })
        {
        }

        /// <summary>Writes each member onto the tape, or an absent marker when unset — see <see cref="JSPocoCodec{T}.WriteMembers"/>.</summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.InkPresenterStyle value)
        {
            var w0 = value.Color;
            if (w0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, w0); }
            var w1 = value.Diameter;
            if (!w1.HasValue) { tape.WriteAbsent(); } else { _w1.Write(tape, w1); }
        }

        /// <summary>The schemas of the read members (see <see cref="JSPocoCodec{T}.ReadMemberSchemas"/>).</summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema };
        }

        /// <summary>Creates a new instance and sets each member read from the tape that has a value (<see cref="JSPocoCodec{T}.ReadMembers"/>).</summary>
        public override JalviVan.SpawnJS.JSObjects.InkPresenterStyle ReadMembers(ref JSTapeReader reader)
        {
            var tape___value = new JalviVan.SpawnJS.JSObjects.InkPresenterStyle();
            var r0 = _r0.Read(ref reader);
            if (r0 != null) { tape___value.Color = r0; }
            var r1 = _r1.Read(ref reader);
            if (r1.HasValue) { tape___value.Diameter = r1; }
            return tape___value;
        }
    }
}
