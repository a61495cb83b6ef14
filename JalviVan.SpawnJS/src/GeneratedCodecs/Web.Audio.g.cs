using JalviVan.SpawnJS.JSObjects;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioContextOptions : JSPocoCodec<AudioContextOptions>
	{
		private readonly JSPocoMember<float?> _w0 = new();
		private readonly JSPocoMember<string?> _w1 = new();
		private readonly JSPocoMember<object?> _w2 = new();
		private readonly JSPocoMember<float?> _r0 = new();
		private readonly JSPocoMember<string?> _r1 = new();
		private readonly JSPocoMember<object?> _r2 = new();
		public Codec_JalviVan_SpawnJS_JSObjects_AudioContextOptions() : base(new string[]{JsonNamingPolicy.CamelCase.ConvertName("SampleRate"), JsonNamingPolicy.CamelCase.ConvertName("LatencyHint"), JsonNamingPolicy.CamelCase.ConvertName("SinkId")}, new string[]{JsonNamingPolicy.CamelCase.ConvertName("SampleRate"), JsonNamingPolicy.CamelCase.ConvertName("LatencyHint"), JsonNamingPolicy.CamelCase.ConvertName("SinkId")}) { }
		public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, AudioContextOptions value)
		{
			var _v0 = value.SampleRate;
			if (!_v0.HasValue) { tape.WriteAbsent(); } else { _w0.Write(tape, _v0); }
			var _v1 = value.LatencyHint;
			if (_v1 is null) { tape.WriteAbsent(); } else { _w1.Write(tape, _v1); }
			var _v2 = value.SinkId;
			if (_v2 is null) { tape.WriteAbsent(); } else { _w2.Write(tape, _v2); }
		}
		protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]{_r0.Schema, _r1.Schema, _r2.Schema};
		public override AudioContextOptions ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
		{
			var p_v0 = new JalviVan.SpawnJS.JSObjects.AudioContextOptions();
			var m0 = _r0.Read(ref reader);
			if (m0.HasValue) { p_v0.SampleRate = m0; }
			var m1 = _r1.Read(ref reader);
			if (m1 is not null) { p_v0.LatencyHint = m1; }
			var m2 = _r2.Read(ref reader);
			if (m2 is not null) { p_v0.SinkId = m2; }
			return p_v0;
		}
	}
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioSinkOptions : JSPocoCodec<AudioSinkOptions>
	{
		private readonly JSPocoMember<string?> _w0 = new();
		private readonly JSPocoMember<string?> _r0 = new();
		public Codec_JalviVan_SpawnJS_JSObjects_AudioSinkOptions() : base(new string[]{JsonNamingPolicy.CamelCase.ConvertName("Type")}, new string[]{JsonNamingPolicy.CamelCase.ConvertName("Type")}) { }
		public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, AudioSinkOptions value)
		{
			var _v0 = value.Type;
			if (_v0 is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v0); }
		}
		protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]{_r0.Schema};
		public override AudioSinkOptions ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
		{
			var p_v0 = new JalviVan.SpawnJS.JSObjects.AudioSinkOptions();
			var m0 = _r0.Read(ref reader);
			if (m0 is not null) { p_v0.Type = m0; }
			return p_v0;
		}
	}
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AudioWorkletNodeOptions : JSPocoCodec<AudioWorkletNodeOptions>
	{
		private readonly JSPocoMember<int?> _w0 = new();
		private readonly JSPocoMember<int?> _w1 = new();
		private readonly JSPocoMember<int[]?> _w2 = new();
		private readonly JSPocoMember<System.Collections.Generic.Dictionary<string, double>?> _w3 = new();
		private readonly JSPocoMember<object?> _w4 = new();
		private readonly JSPocoMember<int?> _r0 = new();
		private readonly JSPocoMember<int?> _r1 = new();
		private readonly JSPocoMember<int[]?> _r2 = new();
		private readonly JSPocoMember<System.Collections.Generic.Dictionary<string, double>?> _r3 = new();
		private readonly JSPocoMember<object?> _r4 = new();
		public Codec_JalviVan_SpawnJS_JSObjects_AudioWorkletNodeOptions() : base(new string[]{JsonNamingPolicy.CamelCase.ConvertName("NumberOfInputs"), JsonNamingPolicy.CamelCase.ConvertName("NumberOfOutputs"), JsonNamingPolicy.CamelCase.ConvertName("OutputChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ParameterData"), JsonNamingPolicy.CamelCase.ConvertName("ProcessorOptions")}, new string[]{JsonNamingPolicy.CamelCase.ConvertName("NumberOfInputs"), JsonNamingPolicy.CamelCase.ConvertName("NumberOfOutputs"), JsonNamingPolicy.CamelCase.ConvertName("OutputChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ParameterData"), JsonNamingPolicy.CamelCase.ConvertName("ProcessorOptions")}) { }
		public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, AudioWorkletNodeOptions value)
		{
			var _v0 = value.NumberOfInputs;
			if (!_v0.HasValue) { tape.WriteAbsent(); } else { _w0.Write(tape, _v0); }
			var _v1 = value.NumberOfOutputs;
			if (!_v1.HasValue) { tape.WriteAbsent(); } else { _w1.Write(tape, _v1); }
			var _v2 = value.OutputChannelCount;
			if (_v2 is null) { tape.WriteAbsent(); } else { _w2.Write(tape, _v2); }
			var _v3 = value.ParameterData;
			if (_v3 is null) { tape.WriteAbsent(); } else { _w3.Write(tape, _v3); }
			var _v4 = value.ProcessorOptions;
			if (_v4 is null) { tape.WriteAbsent(); } else { _w4.Write(tape, _v4); }
		}
		protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]{_r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema};
		public override AudioWorkletNodeOptions ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
		{
			var p_v0 = new JalviVan.SpawnJS.JSObjects.AudioWorkletNodeOptions();
			var m0 = _r0.Read(ref reader);
			if (m0.HasValue) { p_v0.NumberOfInputs = m0; }
			var m1 = _r1.Read(ref reader);
			if (m1.HasValue) { p_v0.NumberOfOutputs = m1; }
			var m2 = _r2.Read(ref reader);
			if (m2 is not null) { p_v0.OutputChannelCount = m2; }
			var m3 = _r3.Read(ref reader);
			if (m3 is not null) { p_v0.ParameterData = m3; }
			var m4 = _r4.Read(ref reader);
			if (m4 is not null) { p_v0.ProcessorOptions = m4; }
			return p_v0;
		}
	}
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_BiquadFilterNodeOptions : JSPocoCodec<BiquadFilterNodeOptions>
	{
		private readonly JSPocoMember<string?> _w0 = new();
		private readonly JSPocoMember<float?> _w1 = new();
		private readonly JSPocoMember<float?> _w2 = new();
		private readonly JSPocoMember<float?> _w3 = new();
		private readonly JSPocoMember<float?> _w4 = new();
		private readonly JSPocoMember<int?> _w5 = new();
		private readonly JSPocoMember<string?> _w6 = new();
		private readonly JSPocoMember<string?> _w7 = new();
		private readonly JSPocoMember<string?> _r0 = new();
		private readonly JSPocoMember<float?> _r1 = new();
		private readonly JSPocoMember<float?> _r2 = new();
		private readonly JSPocoMember<float?> _r3 = new();
		private readonly JSPocoMember<float?> _r4 = new();
		private readonly JSPocoMember<int?> _r5 = new();
		private readonly JSPocoMember<string?> _r6 = new();
		private readonly JSPocoMember<string?> _r7 = new();
		public Codec_JalviVan_SpawnJS_JSObjects_BiquadFilterNodeOptions() : base(new string[]{JsonNamingPolicy.CamelCase.ConvertName("Type"), "Q", JsonNamingPolicy.CamelCase.ConvertName("Detune"), JsonNamingPolicy.CamelCase.ConvertName("Frequency"), JsonNamingPolicy.CamelCase.ConvertName("Gain"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode"), JsonNamingPolicy.CamelCase.ConvertName("ChannelInterpretation")}, new string[]{JsonNamingPolicy.CamelCase.ConvertName("Type"), "Q", JsonNamingPolicy.CamelCase.ConvertName("Detune"), JsonNamingPolicy.CamelCase.ConvertName("Frequency"), JsonNamingPolicy.CamelCase.ConvertName("Gain"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode"), JsonNamingPolicy.CamelCase.ConvertName("ChannelInterpretation")}) { }
		public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, BiquadFilterNodeOptions value)
		{
			var _v0 = value.Type;
			if (_v0 is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v0); }
			var _v1 = value.Q;
			if (!_v1.HasValue) { tape.WriteAbsent(); } else { _w1.Write(tape, _v1); }
			var _v2 = value.Detune;
			if (!_v2.HasValue) { tape.WriteAbsent(); } else { _w2.Write(tape, _v2); }
			var _v3 = value.Frequency;
			if (!_v3.HasValue) { tape.WriteAbsent(); } else { _w3.Write(tape, _v3); }
			var _v4 = value.Gain;
			if (!_v4.HasValue) { tape.WriteAbsent(); } else { _w4.Write(tape, _v4); }
			var _v5 = value.ChannelCount;
			if (!_v5.HasValue) { tape.WriteAbsent(); } else { _w5.Write(tape, _v5); }
			var _v6 = value.ChannelCountMode;
			if (_v6 is null) { tape.WriteAbsent(); } else { _w6.Write(tape, _v6); }
			var _v7 = value.ChannelInterpretation;
			if (_v7 is null) { tape.WriteAbsent(); } else { _w7.Write(tape, _v7); }
		}
		protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]{_r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema};
		public override BiquadFilterNodeOptions ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
		{
			var p_v0 = new JalviVan.SpawnJS.JSObjects.BiquadFilterNodeOptions();
			var m0 = _r0.Read(ref reader);
			if (m0 is not null) { p_v0.Type = m0; }
			var m1 = _r1.Read(ref reader);
			if (m1.HasValue) { p_v0.Q = m1; }
			var m2 = _r2.Read(ref reader);
			if (m2.HasValue) { p_v0.Detune = m2; }
			var m3 = _r3.Read(ref reader);
			if (m3.HasValue) { p_v0.Frequency = m3; }
			var m4 = _r4.Read(ref reader);
			if (m4.HasValue) { p_v0.Gain = m4; }
			var m5 = _r5.Read(ref reader);
			if (m5.HasValue) { p_v0.ChannelCount = m5; }
			var m6 = _r6.Read(ref reader);
			if (m6 is not null) { p_v0.ChannelCountMode = m6; }
			var m7 = _r7.Read(ref reader);
			if (m7 is not null) { p_v0.ChannelInterpretation = m7; }
			return p_v0;
		}
	}
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ConvolverNodeOptions : JSPocoCodec<ConvolverNodeOptions>
	{
		private readonly JSPocoMember<AudioBuffer?> _w0 = new();
		private readonly JSPocoMember<bool?> _w1 = new();
		private readonly JSPocoMember<int?> _w2 = new();
		private readonly JSPocoMember<string?> _w3 = new();
		private readonly JSPocoMember<string?> _w4 = new();
		private readonly JSPocoMember<AudioBuffer?> _r0 = new();
		private readonly JSPocoMember<bool?> _r1 = new();
		private readonly JSPocoMember<int?> _r2 = new();
		private readonly JSPocoMember<string?> _r3 = new();
		private readonly JSPocoMember<string?> _r4 = new();
		public Codec_JalviVan_SpawnJS_JSObjects_ConvolverNodeOptions() : base(new string[]{JsonNamingPolicy.CamelCase.ConvertName("Buffer"), JsonNamingPolicy.CamelCase.ConvertName("DisableNormalization"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode"), JsonNamingPolicy.CamelCase.ConvertName("ChannelInterpretation")}, new string[]{JsonNamingPolicy.CamelCase.ConvertName("Buffer"), JsonNamingPolicy.CamelCase.ConvertName("DisableNormalization"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode"), JsonNamingPolicy.CamelCase.ConvertName("ChannelInterpretation")}) { }
		public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, ConvolverNodeOptions value)
		{
			var _v0 = value.Buffer;
			if (_v0 is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v0); }
			var _v1 = value.DisableNormalization;
			if (!_v1.HasValue) { tape.WriteAbsent(); } else { _w1.Write(tape, _v1); }
			var _v2 = value.ChannelCount;
			if (!_v2.HasValue) { tape.WriteAbsent(); } else { _w2.Write(tape, _v2); }
			var _v3 = value.ChannelCountMode;
			if (_v3 is null) { tape.WriteAbsent(); } else { _w3.Write(tape, _v3); }
			var _v4 = value.ChannelInterpretation;
			if (_v4 is null) { tape.WriteAbsent(); } else { _w4.Write(tape, _v4); }
		}
		protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]{_r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema};
		public override ConvolverNodeOptions ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
		{
			var p_v0 = new JalviVan.SpawnJS.JSObjects.ConvolverNodeOptions();
			var m0 = _r0.Read(ref reader);
			if (m0 is not null) { p_v0.Buffer = m0; }
			var m1 = _r1.Read(ref reader);
			if (m1.HasValue) { p_v0.DisableNormalization = m1; }
			var m2 = _r2.Read(ref reader);
			if (m2.HasValue) { p_v0.ChannelCount = m2; }
			var m3 = _r3.Read(ref reader);
			if (m3 is not null) { p_v0.ChannelCountMode = m3; }
			var m4 = _r4.Read(ref reader);
			if (m4 is not null) { p_v0.ChannelInterpretation = m4; }
			return p_v0;
		}
	}
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_DelayNodeOptions : JSPocoCodec<DelayNodeOptions>
	{
		private readonly JSPocoMember<float?> _w0 = new();
		private readonly JSPocoMember<float?> _w1 = new();
		private readonly JSPocoMember<int?> _w2 = new();
		private readonly JSPocoMember<string?> _w3 = new();
		private readonly JSPocoMember<string?> _w4 = new();
		private readonly JSPocoMember<float?> _r0 = new();
		private readonly JSPocoMember<float?> _r1 = new();
		private readonly JSPocoMember<int?> _r2 = new();
		private readonly JSPocoMember<string?> _r3 = new();
		private readonly JSPocoMember<string?> _r4 = new();
		public Codec_JalviVan_SpawnJS_JSObjects_DelayNodeOptions() : base(new string[]{JsonNamingPolicy.CamelCase.ConvertName("DelayTime"), JsonNamingPolicy.CamelCase.ConvertName("MaxDelayTime"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode"), JsonNamingPolicy.CamelCase.ConvertName("ChannelInterpretation")}, new string[]{JsonNamingPolicy.CamelCase.ConvertName("DelayTime"), JsonNamingPolicy.CamelCase.ConvertName("MaxDelayTime"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode"), JsonNamingPolicy.CamelCase.ConvertName("ChannelInterpretation")}) { }
		public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, DelayNodeOptions value)
		{
			var _v0 = value.DelayTime;
			if (!_v0.HasValue) { tape.WriteAbsent(); } else { _w0.Write(tape, _v0); }
			var _v1 = value.MaxDelayTime;
			if (!_v1.HasValue) { tape.WriteAbsent(); } else { _w1.Write(tape, _v1); }
			var _v2 = value.ChannelCount;
			if (!_v2.HasValue) { tape.WriteAbsent(); } else { _w2.Write(tape, _v2); }
			var _v3 = value.ChannelCountMode;
			if (_v3 is null) { tape.WriteAbsent(); } else { _w3.Write(tape, _v3); }
			var _v4 = value.ChannelInterpretation;
			if (_v4 is null) { tape.WriteAbsent(); } else { _w4.Write(tape, _v4); }
		}
		protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]{_r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema};
		public override DelayNodeOptions ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
		{
			var p_v0 = new JalviVan.SpawnJS.JSObjects.DelayNodeOptions();
			var m0 = _r0.Read(ref reader);
			if (m0.HasValue) { p_v0.DelayTime = m0; }
			var m1 = _r1.Read(ref reader);
			if (m1.HasValue) { p_v0.MaxDelayTime = m1; }
			var m2 = _r2.Read(ref reader);
			if (m2.HasValue) { p_v0.ChannelCount = m2; }
			var m3 = _r3.Read(ref reader);
			if (m3 is not null) { p_v0.ChannelCountMode = m3; }
			var m4 = _r4.Read(ref reader);
			if (m4 is not null) { p_v0.ChannelInterpretation = m4; }
			return p_v0;
		}
	}
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GainNodeOptions : JSPocoCodec<GainNodeOptions>
	{
		private readonly JSPocoMember<float?> _w0 = new();
		private readonly JSPocoMember<int?> _w1 = new();
		private readonly JSPocoMember<ChannelCountMode?> _w2 = new();
		private readonly JSPocoMember<ChannelInterpretation?> _w3 = new();
		private readonly JSPocoMember<float?> _r0 = new();
		private readonly JSPocoMember<int?> _r1 = new();
		private readonly JSPocoMember<ChannelCountMode?> _r2 = new();
		private readonly JSPocoMember<ChannelInterpretation?> _r3 = new();
		public Codec_JalviVan_SpawnJS_JSObjects_GainNodeOptions() : base(new string[]{JsonNamingPolicy.CamelCase.ConvertName("Gain"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode"), JsonNamingPolicy.CamelCase.ConvertName("ChannelInterpretation")}, new string[]{JsonNamingPolicy.CamelCase.ConvertName("Gain"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode"), JsonNamingPolicy.CamelCase.ConvertName("ChannelInterpretation")}) { }
		public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, GainNodeOptions value)
		{
			var _v0 = value.Gain;
			if (!_v0.HasValue) { tape.WriteAbsent(); } else { _w0.Write(tape, _v0); }
			var _v1 = value.ChannelCount;
			if (!_v1.HasValue) { tape.WriteAbsent(); } else { _w1.Write(tape, _v1); }
			var _v2 = value.ChannelCountMode;
			if (!_v2.HasValue) { tape.WriteAbsent(); } else { _w2.Write(tape, _v2); }
			var _v3 = value.ChannelInterpretation;
			if (!_v3.HasValue) { tape.WriteAbsent(); } else { _w3.Write(tape, _v3); }
		}
		protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]{_r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema};
		public override GainNodeOptions ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
		{
			var p_v0 = new JalviVan.SpawnJS.JSObjects.GainNodeOptions();
			var m0 = _r0.Read(ref reader);
			if (m0.HasValue) { p_v0.Gain = m0; }
			var m1 = _r1.Read(ref reader);
			if (m1.HasValue) { p_v0.ChannelCount = m1; }
			var m2 = _r2.Read(ref reader);
			if (m2.HasValue) { p_v0.ChannelCountMode = m2; }
			var m3 = _r3.Read(ref reader);
			if (m3.HasValue) { p_v0.ChannelInterpretation = m3; }
			return p_v0;
		}
	}
	internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaElementAudioSourceNodeOptions : JSPocoCodec<MediaElementAudioSourceNodeOptions>
	{
		private readonly JSPocoMember<HTMLMediaElement?> _w0 = new();
		private readonly JSPocoMember<int?> _w1 = new();
		private readonly JSPocoMember<string?> _w2 = new();
		private readonly JSPocoMember<HTMLMediaElement?> _r0 = new();
		private readonly JSPocoMember<int?> _r1 = new();
		private readonly JSPocoMember<string?> _r2 = new();
		public Codec_JalviVan_SpawnJS_JSObjects_MediaElementAudioSourceNodeOptions() : base(new string[]{JsonNamingPolicy.CamelCase.ConvertName("MediaElement"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode")}, new string[]{JsonNamingPolicy.CamelCase.ConvertName("MediaElement"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCountMode")}) { }
		public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, MediaElementAudioSourceNodeOptions value)
		{
			var _v0 = value.MediaElement;
			if (_v0 is null) { tape.WriteAbsent(); } else { _w0.Write(tape, _v0); }
			var _v1 = value.ChannelCount;
			if (!_v1.HasValue) { tape.WriteAbsent(); } else { _w1.Write(tape, _v1); }
			var _v2 = value.ChannelCountMode;
			if (_v2 is null) { tape.WriteAbsent(); } else { _w2.Write(tape, _v2); }
		}
		protected override global::JalviVan.SpawnJS.JSSchema[] ReadMemberSchemas() => new global::JalviVan.SpawnJS.JSSchema[]{_r0.Schema, _r1.Schema, _r2.Schema};
		public override MediaElementAudioSourceNodeOptions ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
		{
			var p_v0 = new JalviVan.SpawnJS.JSObjects.MediaElementAudioSourceNodeOptions();
			var m0 = _r0.Read(ref reader);
			if (m0 is not null) { p_v0.MediaElement = m0; }
			var m1 = _r1.Read(ref reader);
			if (m1.HasValue) { p_v0.ChannelCount = m1; }
			var m2 = _r2.Read(ref reader);
			if (m2 is not null) { p_v0.ChannelCountMode = m2; }
			return p_v0;
		}
	}
}
