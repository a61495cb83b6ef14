/*
 * Converts ten JSObjects types to and from a JSTape, with one sealed JSPocoCodec subclass per
 * type. Each codec passes its member names to the base constructor. WriteMembers then puts exactly
 * one tape entry per member in that order, and ReadMembers consumes entries in the same order to
 * fill a freshly built object. Writing and reading use separate JSPocoMember instances (_wN and
 * _rN) of matching type, and ReadMemberSchemas returns the read-side schemas in the same
 * positional order. A null property is written with WriteAbsent or WriteNull, and a null read
 * result leaves the new object's property as its construction set it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Nodes;
using System.Diagnostics.CodeAnalysis;
using JalviVan.SpawnJS.JSObjects;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
	// JalviVan.SpawnJS.JSObjects.RTCIceServer - generated JSPocoCodec
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCIceServer : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.RTCIceServer>
	{
		/// <summary>
		/// Write-side handlers indexed to the name arrays: _w0 for credential, _w1 for urls, _w2
		/// for username. The _r0–_r2 fields below are the read-side counterparts with identical
		/// types.
		/// </summary>
		private readonly JSPocoMember<string> _w0 = new();
		private readonly JSPocoMember<Union<string, string[]>> _w1 = new();
		private readonly JSPocoMember<string> _w2 = new();
		private readonly JSPocoMember<string> _r0 = new();
		private readonly JSPocoMember<Union<string, string[]>> _r1 = new();
		private readonly JSPocoMember<string> _r2 = new();
		/// <summary>
		/// Both arrays list the same names in the order WriteMembers writes and ReadMembers reads.
		/// Adding or reordering a member means changing both arrays, both methods and the field
		/// indexes together, or values land under the wrong name.
		/// </summary>
		public Codec_JalviVan_SpawnJS_JSObjects_RTCIceServer() : base(new[] {"credential","urls","username"}, new[] {"credential","urls","username"}) { }
		public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.RTCIceServer value)
		{
			var p0 = value.Credential;
			// A null property still fills its slot through WriteAbsent, so every later member
			// keeps its index on the tape.
			if (p0 is null) { tape.WriteAbsent(); } else { _w0.Write(tape, p0); }
			var p1 = value.Urls;
			// Urls is a Union of a single string or a string array, and the whole union is handed
			// to _w1 as one entry.
			if (p1 is null) { tape.WriteAbsent(); } else { _w1.Write(tape, p1); }
			var p2 = value.Username;
			// The early return on the last member has the same effect as the if/else form used
			// above, because nothing follows it.
			if (p2 is null) { tape.WriteAbsent(); return; }
			_w2.Write(tape, p2);
		}
		/// <summary>
		/// Schemas come from the read-side members and must stay in the same order as the name
		/// arrays and the reads in ReadMembers.
		/// </summary>
		protected override JSSchema[] ReadMemberSchemas() => new[] {_r0.Schema,_r1.Schema,_r2.Schema};
		public override global::JalviVan.SpawnJS.JSObjects.RTCIceServer ReadMembers(ref JSTapeReader reader)
		{
			// A property is only assigned when its read yields a non-null value, so an absent or
			// null entry leaves whatever this constructor set.
			var __obj = new global::JalviVan.SpawnJS.JSObjects.RTCIceServer();
			{
				// Each braced block scopes its own __v. The reads must run in name order because
				// every call advances the shared reader passed by ref.
				var __v = _r0.Read(ref reader);
				if (__v is not null) { __obj.Credential = __v; }
			}
			{
				var __v = _r1.Read(ref reader);
				if (__v is not null) { __obj.Urls = __v; }
			}
			{
				var __v = _r2.Read(ref reader);
				if (__v is not null) { __obj.Username = __v; }
			}
			return __obj;
		}
	}
	// JalviVan.SpawnJS.JSObjects.RTCMediaEncoding - generated JSPocoCodec
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCMediaEncoding : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.RTCMediaEncoding>
	{
		/// <summary>
		/// The nullable value types let a missing bitrate, framerate or scale factor be told apart
		/// from zero: only null takes the WriteAbsent branch.
		/// </summary>
		private readonly JSPocoMember<bool?> _w0 = new();
		private readonly JSPocoMember<int?> _w1 = new();
		private readonly JSPocoMember<int?> _w2 = new();
		private readonly JSPocoMember<string> _w3 = new();
		private readonly JSPocoMember<string> _w4 = new();
		private readonly JSPocoMember<float?> _w5 = new();
		private readonly JSPocoMember<bool?> _r0 = new();
		private readonly JSPocoMember<int?> _r1 = new();
		private readonly JSPocoMember<int?> _r2 = new();
		private readonly JSPocoMember<string> _r3 = new();
		private readonly JSPocoMember<string> _r4 = new();
		private readonly JSPocoMember<float?> _r5 = new();
		/// <summary>
		/// Names are computed by the camel-case policy each time a codec is constructed, for
		/// example "MaxBitrate" becomes "maxBitrate" and "ScaleResolutionDownBy" becomes
		/// "scaleResolutionDownBy". This order, with Priority and Rid before ScaleResolutionDownBy,
		/// is the tape order for this type.
		/// </summary>
		public Codec_JalviVan_SpawnJS_JSObjects_RTCMediaEncoding() : base(new[] {JsonNamingPolicy.CamelCase.ConvertName("Active"),JsonNamingPolicy.CamelCase.ConvertName("MaxBitrate"),JsonNamingPolicy.CamelCase.ConvertName("MaxFramerate"),JsonNamingPolicy.CamelCase.ConvertName("Priority"),JsonNamingPolicy.CamelCase.ConvertName("Rid"),JsonNamingPolicy.CamelCase.ConvertName("ScaleResolutionDownBy")}, new[] {JsonNamingPolicy.CamelCase.ConvertName("Active"),JsonNamingPolicy.CamelCase.ConvertName("MaxBitrate"),JsonNamingPolicy.CamelCase.ConvertName("MaxFramerate"),JsonNamingPolicy.CamelCase.ConvertName("Priority"),JsonNamingPolicy.CamelCase.ConvertName("Rid"),JsonNamingPolicy.CamelCase.ConvertName("ScaleResolutionDownBy")}) { }
		public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.RTCMediaEncoding value)
		{
			var p0 = value.Active;
			// For a bool? a false value is still written through _w0; only null becomes an absent
			// entry.
			if (p0 is null) { tape.WriteAbsent(); } else { _w0.Write(tape, p0); }
			var p1 = value.MaxBitrate;
			if (p1 is null) { tape.WriteAbsent(); } else { _w1.Write(tape, p1); }
			var p2 = value.MaxFramerate;
			if (p2 is null) { tape.WriteAbsent(); } else { _w2.Write(tape, p2); }
			var p3 = value.Priority;
			if (p3 is null) { tape.WriteAbsent(); } else { _w3.Write(tape, p3); }
			var p4 = value.Rid;
			if (p4 is null) { tape.WriteAbsent(); } else { _w4.Write(tape, p4); }
			var p5 = value.ScaleResolutionDownBy;
			// ScaleResolutionDownBy is the last slot, so the method returns right after marking it
			// absent.
			if (p5 is null) { tape.WriteAbsent(); return; }
			_w5.Write(tape, p5);
		}
		protected override JSSchema[] ReadMemberSchemas() => new[] {_r0.Schema,_r1.Schema,_r2.Schema,_r3.Schema,_r4.Schema,_r5.Schema};
		public override global::JalviVan.SpawnJS.JSObjects.RTCMediaEncoding ReadMembers(ref JSTapeReader reader)
		{
			// Fields the tape leaves null keep this object's initial values rather than being
			// cleared.
			var __obj = new global::JalviVan.SpawnJS.JSObjects.RTCMediaEncoding();
			{
				var __v = _r0.Read(ref reader);
				if (__v is not null) { __obj.Active = __v; }
			}
			{
				var __v = _r1.Read(ref reader);
				// A MaxBitrate of 0 read back is non-null and is assigned; only a null result
				// skips the assignment.
				if (__v is not null) { __obj.MaxBitrate = __v; }
			}
			{
				var __v = _r2.Read(ref reader);
				if (__v is not null) { __obj.MaxFramerate = __v; }
			}
			{
				var __v = _r3.Read(ref reader);
				if (__v is not null) { __obj.Priority = __v; }
			}
			{
				var __v = _r4.Read(ref reader);
				if (__v is not null) { __obj.Rid = __v; }
			}
			{
				var __v = _r5.Read(ref reader);
				if (__v is not null) { __obj.ScaleResolutionDownBy = __v; }
			}
			return __obj;
		}
	}
	// JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilityHeaderExtension - generated JSPocoCodec
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCRtpSenderCapabilityHeaderExtension : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilityHeaderExtension>
	{
		private readonly JSPocoMember<string> _w0 = new();
		private readonly JSPocoMember<string> _r0 = new();
		/// <summary>
		/// A single member, named "uri" after camel-casing "Uri".
		/// </summary>
		public Codec_JalviVan_SpawnJS_JSObjects_RTCRtpSenderCapabilityHeaderExtension() : base(new[] {JsonNamingPolicy.CamelCase.ConvertName("Uri")}, new[] {JsonNamingPolicy.CamelCase.ConvertName("Uri")}) { }
		public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilityHeaderExtension value)
		{
			var p0 = value.Uri;
			// Unlike most members in these codecs, a null Uri is recorded with WriteNull instead
			// of WriteAbsent, so its slot carries an explicit null.
			if (p0 is null) { tape.WriteNull(); return; }
			_w0.Write(tape, p0);
		}
		protected override JSSchema[] ReadMemberSchemas() => new[] {_r0.Schema};
		public override global::JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilityHeaderExtension ReadMembers(ref JSTapeReader reader)
		{
			var __obj = new global::JalviVan.SpawnJS.JSObjects.RTCRtpSenderCapabilityHeaderExtension();
			{
				var __v = _r0.Read(ref reader);
				// A null read leaves Uri as the constructor left it.
				if (__v is not null) { __obj.Uri = __v; }
			}
			return __obj;
		}
	}
	// JalviVan.SpawnJS.JSObjects.RTCRtpEncodingParameters - generated JSPocoCodec
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCRtpEncodingParameters : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.RTCRtpEncodingParameters>
	{
		private readonly JSPocoMember<bool?> _w0 = new();
		/// <summary>
		/// MaxBitrate is uint? here, not the int? used by the RTCMediaEncoding codec, and both
		/// framerate and scale factor are double?.
		/// </summary>
		private readonly JSPocoMember<uint?> _w1 = new();
		private readonly JSPocoMember<double?> _w2 = new();
		private readonly JSPocoMember<double?> _w3 = new();
		private readonly JSPocoMember<string> _w4 = new();
		private readonly JSPocoMember<string> _w5 = new();
		private readonly JSPocoMember<string> _w6 = new();
		private readonly JSPocoMember<string> _w7 = new();
		private readonly JSPocoMember<bool?> _r0 = new();
		private readonly JSPocoMember<uint?> _r1 = new();
		private readonly JSPocoMember<double?> _r2 = new();
		private readonly JSPocoMember<double?> _r3 = new();
		private readonly JSPocoMember<string> _r4 = new();
		private readonly JSPocoMember<string> _r5 = new();
		private readonly JSPocoMember<string> _r6 = new();
		private readonly JSPocoMember<string> _r7 = new();
		/// <summary>
		/// Literal camel-case names, eight in the same sequence as _w0–_w7 and the property order
		/// in both methods below.
		/// </summary>
		public Codec_JalviVan_SpawnJS_JSObjects_RTCRtpEncodingParameters() : base(new[] {"active","maxBitrate","maxFramerate","scaleResolutionDownBy","scalabilityMode","priority","networkPriority","rid"}, new[] {"active","maxBitrate","maxFramerate","scaleResolutionDownBy","scalabilityMode","priority","networkPriority","rid"}) { }
		public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.RTCRtpEncodingParameters value)
		{
			var p0 = value.Active;
			// Every nullable member in this codec uses WriteAbsent for null, so any subset of the
			// eight properties can be left unset.
			if (p0 is null) { tape.WriteAbsent(); } else { _w0.Write(tape, p0); }
			var p1 = value.MaxBitrate;
			if (p1 is null) { tape.WriteAbsent(); } else { _w1.Write(tape, p1); }
			var p2 = value.MaxFramerate;
			if (p2 is null) { tape.WriteAbsent(); } else { _w2.Write(tape, p2); }
			var p3 = value.ScaleResolutionDownBy;
			if (p3 is null) { tape.WriteAbsent(); } else { _w3.Write(tape, p3); }
			var p4 = value.ScalabilityMode;
			if (p4 is null) { tape.WriteAbsent(); } else { _w4.Write(tape, p4); }
			var p5 = value.Priority;
			if (p5 is null) { tape.WriteAbsent(); } else { _w5.Write(tape, p5); }
			var p6 = value.NetworkPriority;
			if (p6 is null) { tape.WriteAbsent(); } else { _w6.Write(tape, p6); }
			var p7 = value.Rid;
			// Rid is the final slot; an absent Rid ends the member list.
			if (p7 is null) { tape.WriteAbsent(); return; }
			_w7.Write(tape, p7);
		}
		protected override JSSchema[] ReadMemberSchemas() => new[] {_r0.Schema,_r1.Schema,_r2.Schema,_r3.Schema,_r4.Schema,_r5.Schema,_r6.Schema,_r7.Schema};
		public override global::JalviVan.SpawnJS.JSObjects.RTCRtpEncodingParameters ReadMembers(ref JSTapeReader reader)
		{
			// Properties start from this constructor and are overwritten only by non-null reads,
			// taken in the order active through rid.
			var __obj = new global::JalviVan.SpawnJS.JSObjects.RTCRtpEncodingParameters();
			{
				var __v = _r0.Read(ref reader);
				if (__v is not null) { __obj.Active = __v; }
			}
			{
				var __v = _r1.Read(ref reader);
				if (__v is not null) { __obj.MaxBitrate = __v; }
			}
			{
				var __v = _r2.Read(ref reader);
				if (__v is not null) { __obj.MaxFramerate = __v; }
			}
			{
				var __v = _r3.Read(ref reader);
				if (__v is not null) { __obj.ScaleResolutionDownBy = __v; }
			}
			{
				var __v = _r4.Read(ref reader);
				if (__v is not null) { __obj.ScalabilityMode = __v; }
			}
			{
				var __v = _r5.Read(ref reader);
				if (__v is not null) { __obj.Priority = __v; }
			}
			{
				var __v = _r6.Read(ref reader);
				if (__v is not null) { __obj.NetworkPriority = __v; }
			}
			{
				var __v = _r7.Read(ref reader);
				if (__v is not null) { __obj.Rid = __v; }
			}
			return __obj;
		}
	}
	// JalviVan.SpawnJS.JSObjects.RTCRtpCodecParameters - generated JSPocoCodec
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCRtpCodecParameters : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.RTCRtpCodecParameters>
	{
		/// <summary>
		/// PayloadType and ClockRate are non-nullable int, so their write and read paths have no
		/// null branch.
		/// </summary>
		private readonly JSPocoMember<int> _w0 = new();
		private readonly JSPocoMember<string> _w1 = new();
		private readonly JSPocoMember<int> _w2 = new();
		private readonly JSPocoMember<int?> _w3 = new();
		private readonly JSPocoMember<string> _w4 = new();
		private readonly JSPocoMember<int> _r0 = new();
		private readonly JSPocoMember<string> _r1 = new();
		private readonly JSPocoMember<int> _r2 = new();
		private readonly JSPocoMember<int?> _r3 = new();
		private readonly JSPocoMember<string> _r4 = new();
		/// <summary>
		/// Five literal names matching _w0–_w4 and _r0–_r4 by position.
		/// </summary>
		public Codec_JalviVan_SpawnJS_JSObjects_RTCRtpCodecParameters() : base(new[] {"payloadType","mimeType","clockRate","channels","sdpFmtpLine"}, new[] {"payloadType","mimeType","clockRate","channels","sdpFmtpLine"}) { }
		public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.RTCRtpCodecParameters value)
		{
			var p0 = value.PayloadType;
			// PayloadType is written on every call, 0 included, since an int has no absent case
			// here.
			_w0.Write(tape, p0);
			var p1 = value.MimeType;
			// A null MimeType is written with WriteNull, while null Channels and SdpFmtpLine below
			// use WriteAbsent.
			if (p1 is null) { tape.WriteNull(); } else { _w1.Write(tape, p1); }
			var p2 = value.ClockRate;
			_w2.Write(tape, p2);
			var p3 = value.Channels;
			if (p3 is null) { tape.WriteAbsent(); } else { _w3.Write(tape, p3); }
			var p4 = value.SdpFmtpLine;
			if (p4 is null) { tape.WriteAbsent(); return; }
			_w4.Write(tape, p4);
		}
		protected override JSSchema[] ReadMemberSchemas() => new[] {_r0.Schema,_r1.Schema,_r2.Schema,_r3.Schema,_r4.Schema};
		public override global::JalviVan.SpawnJS.JSObjects.RTCRtpCodecParameters ReadMembers(ref JSTapeReader reader)
		{
			var __obj = new global::JalviVan.SpawnJS.JSObjects.RTCRtpCodecParameters();
			{
				var __v = _r0.Read(ref reader);
				// Assigned unconditionally: whatever _r0 returns, including 0, replaces the
				// constructor's value.
				__obj.PayloadType = __v;
			}
			{
				var __v = _r1.Read(ref reader);
				if (__v is not null) { __obj.MimeType = __v; }
			}
			{
				var __v = _r2.Read(ref reader);
				// ClockRate is assigned without a null check, like PayloadType.
				__obj.ClockRate = __v;
			}
			{
				var __v = _r3.Read(ref reader);
				// Channels is int?, so a null read leaves the constructor's value in place.
				if (__v is not null) { __obj.Channels = __v; }
			}
			{
				var __v = _r4.Read(ref reader);
				if (__v is not null) { __obj.SdpFmtpLine = __v; }
			}
			return __obj;
		}
	}
	// JalviVan.SpawnJS.JSObjects.RTCRtpHeaderExtensionParameters - generated JSPocoCodec
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RTCRtpHeaderExtensionParameters : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.RTCRtpHeaderExtensionParameters>
	{
		private readonly JSPocoMember<string> _w0 = new();
		private readonly JSPocoMember<int> _w1 = new();
		private readonly JSPocoMember<bool?> _w2 = new();
		private readonly JSPocoMember<string> _r0 = new();
		private readonly JSPocoMember<int> _r1 = new();
		private readonly JSPocoMember<bool?> _r2 = new();
		/// <summary>
		/// Three literal names; the middle slot, "id", holds the non-nullable int.
		/// </summary>
		public Codec_JalviVan_SpawnJS_JSObjects_RTCRtpHeaderExtensionParameters() : base(new[] {"uri","id","encrypted"}, new[] {"uri","id","encrypted"}) { }
		public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.RTCRtpHeaderExtensionParameters value)
		{
			var p0 = value.Uri;
			// A null Uri is written as WriteNull, whereas a null Encrypted below becomes
			// WriteAbsent.
			if (p0 is null) { tape.WriteNull(); } else { _w0.Write(tape, p0); }
			var p1 = value.Id;
			// Id is always written, even when 0.
			_w1.Write(tape, p1);
			var p2 = value.Encrypted;
			if (p2 is null) { tape.WriteAbsent(); return; }
			_w2.Write(tape, p2);
		}
		protected override JSSchema[] ReadMemberSchemas() => new[] {_r0.Schema,_r1.Schema,_r2.Schema};
		public override global::JalviVan.SpawnJS.JSObjects.RTCRtpHeaderExtensionParameters ReadMembers(ref JSTapeReader reader)
		{
			var __obj = new global::JalviVan.SpawnJS.JSObjects.RTCRtpHeaderExtensionParameters();
			{
				var __v = _r0.Read(ref reader);
				if (__v is not null) { __obj.Uri = __v; }
			}
			{
				var __v = _r1.Read(ref reader);
				// Id is set straight from the read with no null test, so the tape's value always
				// wins.
				__obj.Id = __v;
			}
			{
				var __v = _r2.Read(ref reader);
				if (__v is not null) { __obj.Encrypted = __v; }
			}
			return __obj;
		}
	}
	// JalviVan.SpawnJS.JSObjects.WebTransportHash - generated JSPocoCodec
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_WebTransportHash : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.WebTransportHash>
	{
		private readonly JSPocoMember<string> _w0 = new();
		/// <summary>
		/// Value is a four-way Union of byte[], ArrayBuffer, TypedArray and DataView that is
		/// written and read as a single member entry.
		/// </summary>
		private readonly JSPocoMember<Union<byte[], ArrayBuffer, TypedArray, DataView>> _w1 = new();
		private readonly JSPocoMember<string> _r0 = new();
		private readonly JSPocoMember<Union<byte[], ArrayBuffer, TypedArray, DataView>> _r1 = new();
		/// <summary>
		/// Camel-casing turns "Algorithm" and "Value" into "algorithm" and "value".
		/// </summary>
		public Codec_JalviVan_SpawnJS_JSObjects_WebTransportHash() : base(new[] {JsonNamingPolicy.CamelCase.ConvertName("Algorithm"),JsonNamingPolicy.CamelCase.ConvertName("Value")}, new[] {JsonNamingPolicy.CamelCase.ConvertName("Algorithm"),JsonNamingPolicy.CamelCase.ConvertName("Value")}) { }
		public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.WebTransportHash value)
		{
			var p0 = value.Algorithm;
			if (p0 is null) { tape.WriteAbsent(); } else { _w0.Write(tape, p0); }
			var p1 = value.Value;
			// Both members use WriteAbsent for null, so an empty hash writes two absent slots.
			if (p1 is null) { tape.WriteAbsent(); return; }
			_w1.Write(tape, p1);
		}
		protected override JSSchema[] ReadMemberSchemas() => new[] {_r0.Schema,_r1.Schema};
		public override global::JalviVan.SpawnJS.JSObjects.WebTransportHash ReadMembers(ref JSTapeReader reader)
		{
			var __obj = new global::JalviVan.SpawnJS.JSObjects.WebTransportHash();
			{
				var __v = _r0.Read(ref reader);
				if (__v is not null) { __obj.Algorithm = __v; }
			}
			{
				var __v = _r1.Read(ref reader);
				// A null read leaves Value untouched instead of clearing it.
				if (__v is not null) { __obj.Value = __v; }
			}
			return __obj;
		}
	}
	// JalviVan.SpawnJS.JSObjects.FilePickerType - generated JSPocoCodec
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_FilePickerType : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.FilePickerType>
	{
		private readonly JSPocoMember<string> _w0 = new();
		/// <summary>
		/// Accept maps each key to a sequence of strings, and the whole dictionary goes through one
		/// member handler as one entry.
		/// </summary>
		private readonly JSPocoMember<Dictionary<string, IEnumerable<string>>> _w1 = new();
		private readonly JSPocoMember<string> _r0 = new();
		private readonly JSPocoMember<Dictionary<string, IEnumerable<string>>> _r1 = new();
		/// <summary>
		/// Names become "description" and "accept" after camel-casing.
		/// </summary>
		public Codec_JalviVan_SpawnJS_JSObjects_FilePickerType() : base(new[] {JsonNamingPolicy.CamelCase.ConvertName("Description"),JsonNamingPolicy.CamelCase.ConvertName("Accept")}, new[] {JsonNamingPolicy.CamelCase.ConvertName("Description"),JsonNamingPolicy.CamelCase.ConvertName("Accept")}) { }
		public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.FilePickerType value)
		{
			var p0 = value.Description;
			if (p0 is null) { tape.WriteAbsent(); } else { _w0.Write(tape, p0); }
			var p1 = value.Accept;
			// A null Accept takes the last slot as absent and ends the write.
			if (p1 is null) { tape.WriteAbsent(); return; }
			_w1.Write(tape, p1);
		}
		protected override JSSchema[] ReadMemberSchemas() => new[] {_r0.Schema,_r1.Schema};
		public override global::JalviVan.SpawnJS.JSObjects.FilePickerType ReadMembers(ref JSTapeReader reader)
		{
			var __obj = new global::JalviVan.SpawnJS.JSObjects.FilePickerType();
			{
				var __v = _r0.Read(ref reader);
				if (__v is not null) { __obj.Description = __v; }
			}
			{
				var __v = _r1.Read(ref reader);
				// A non-null read replaces the whole dictionary reference rather than merging into
				// any dictionary the constructor created.
				if (__v is not null) { __obj.Accept = __v; }
			}
			return __obj;
		}
	}
	// JalviVan.SpawnJS.JSObjects.CredentialCreatePublicKeyExclude - generated JSPocoCodec
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CredentialCreatePublicKeyExclude : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.CredentialCreatePublicKeyExclude>
	{
		/// <summary>
		/// UnsafeAccessor with kind Constructor binds this extern method to the type's
		/// parameterless constructor regardless of its accessibility, and ReadMembers creates
		/// instances through it instead of a new expression.
		/// </summary>
		[UnsafeAccessor(UnsafeAccessorKind.Constructor)]
		private static extern global::JalviVan.SpawnJS.JSObjects.CredentialCreatePublicKeyExclude Construct();
		/// <summary>
		/// This Union lists ArrayBuffer first and byte[] last, the reverse of the WebTransportHash
		/// value union. Its type arguments must stay compatible with the Id property for the
		/// assignment in ReadMembers.
		/// </summary>
		private readonly JSPocoMember<Union<ArrayBuffer, TypedArray, DataView, byte[]>> _w0 = new();
		private readonly JSPocoMember<List<string>> _w1 = new();
		private readonly JSPocoMember<string> _w2 = new();
		private readonly JSPocoMember<Union<ArrayBuffer, TypedArray, DataView, byte[]>> _r0 = new();
		private readonly JSPocoMember<List<string>> _r1 = new();
		private readonly JSPocoMember<string> _r2 = new();
		/// <summary>
		/// Camel-casing gives "id", "transports" and "type", in the slot order used below.
		/// </summary>
		public Codec_JalviVan_SpawnJS_JSObjects_CredentialCreatePublicKeyExclude() : base(new[] {JsonNamingPolicy.CamelCase.ConvertName("Id"),JsonNamingPolicy.CamelCase.ConvertName("Transports"),JsonNamingPolicy.CamelCase.ConvertName("Type")}, new[] {JsonNamingPolicy.CamelCase.ConvertName("Id"),JsonNamingPolicy.CamelCase.ConvertName("Transports"),JsonNamingPolicy.CamelCase.ConvertName("Type")}) { }
		public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.CredentialCreatePublicKeyExclude value)
		{
			var p0 = value.Id;
			// A null Id or Type is written with WriteNull, while a null Transports uses
			// WriteAbsent.
			if (p0 is null) { tape.WriteNull(); } else { _w0.Write(tape, p0); }
			var p1 = value.Transports;
			if (p1 is null) { tape.WriteAbsent(); } else { _w1.Write(tape, p1); }
			var p2 = value.Type;
			if (p2 is null) { tape.WriteNull(); return; }
			_w2.Write(tape, p2);
		}
		protected override JSSchema[] ReadMemberSchemas() => new[] {_r0.Schema,_r1.Schema,_r2.Schema};
		public override global::JalviVan.SpawnJS.JSObjects.CredentialCreatePublicKeyExclude ReadMembers(ref JSTapeReader reader)
		{
			// Built through the accessor above; any property not read as non-null keeps what that
			// constructor set.
			var __obj = Construct();
			{
				var __v = _r0.Read(ref reader);
				if (__v is not null) { __obj.Id = __v; }
			}
			{
				var __v = _r1.Read(ref reader);
				// A non-null Transports list replaces the property's current list as a whole.
				if (__v is not null) { __obj.Transports = __v; }
			}
			{
				var __v = _r2.Read(ref reader);
				if (__v is not null) { __obj.Type = __v; }
			}
			return __obj;
		}
	}
	// JalviVan.SpawnJS.JSObjects.PublicKeyCredentialParameter - generated JSPocoCodec
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PublicKeyCredentialParameter : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PublicKeyCredentialParameter>
	{
		private readonly JSPocoMember<string> _w0 = new();
		private readonly JSPocoMember<int> _w1 = new();
		private readonly JSPocoMember<string> _r0 = new();
		private readonly JSPocoMember<int> _r1 = new();
		/// <summary>
		/// Camel-casing gives "type" and "alg".
		/// </summary>
		public Codec_JalviVan_SpawnJS_JSObjects_PublicKeyCredentialParameter() : base(new[] {JsonNamingPolicy.CamelCase.ConvertName("Type"),JsonNamingPolicy.CamelCase.ConvertName("Alg")}, new[] {JsonNamingPolicy.CamelCase.ConvertName("Type"),JsonNamingPolicy.CamelCase.ConvertName("Alg")}) { }
		public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PublicKeyCredentialParameter value)
		{
			var p0 = value.Type;
			// A null Type becomes an explicit WriteNull entry rather than an absent one.
			if (p0 is null) { tape.WriteNull(); } else { _w0.Write(tape, p0); }
			var p1 = value.Alg;
			// Alg is a non-nullable int, written on every call including 0.
			_w1.Write(tape, p1);
		}
		protected override JSSchema[] ReadMemberSchemas() => new[] {_r0.Schema,_r1.Schema};
		public override global::JalviVan.SpawnJS.JSObjects.PublicKeyCredentialParameter ReadMembers(ref JSTapeReader reader)
		{
			var __obj = new global::JalviVan.SpawnJS.JSObjects.PublicKeyCredentialParameter();
			{
				var __v = _r0.Read(ref reader);
				if (__v is not null) { __obj.Type = __v; }
			}
			{
				var __v = _r1.Read(ref reader);
				// Alg is assigned directly with no null check, unlike Type above.
				__obj.Alg = __v;
			}
			return __obj;
		}
	}
}
