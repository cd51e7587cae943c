// Stand-in for MonoGame's effect compiler (mgfxc): writes each effect asset of effects.txt as an MGFX .xnb (OpenGL, one flat-colour GLSL pair).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

string outputFolder = args[0];
string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "effects.txt");
List<(string Name, string[] Colors)> assets = new List<(string, string[])>();
List<(string Name, string Type, string Role)> parameters = new List<(string, string, string)>();
List<string> techniques = new List<string>();
foreach (string line in File.ReadAllLines(dataFile))
{
	string[] words = line.Split('#')[0].Split(' ', '\t').Where(w => w.Length > 0).ToArray();
	if (words.Length < 2)
		continue;
	string[] names = words.Select(w => w.All(char.IsDigit) ? StringTable.Get(int.Parse(w)) : w).ToArray();
	string name = names[1];
	if (words[0] == "asset")
		assets.Add((name, names.Skip(2).ToArray()));
	else if (words[0] == "technique" && !techniques.Contains(name))
		techniques.Add(name);
	else if (words[0] == "param")
	{
		int known = parameters.FindIndex(p => p.Name == name);
		string role = words.Length > 3 ? words[3] : null;
		if (known < 0)
			parameters.Add((name, words[2], role));
		else if (parameters[known].Type != words[2] || (role != null && parameters[known].Role != null && role != parameters[known].Role))
			throw new InvalidDataException($"Parameter {name} ({words[1]}) is listed twice with different types or roles.");
		else if (role != null)
			parameters[known] = (name, words[2], role);
	}
}
foreach ((string name, string[] colors) in assets)
{
	string path = Path.Combine(outputFolder, name + ".xnb");
	Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
	File.WriteAllBytes(path, EffectFile.Xnb(EffectFile.Mgfx(colors, parameters, techniques)));
}
Console.WriteLine($"EffectWriter: {assets.Count} effects, {parameters.Count} parameters, {techniques.Count} techniques -> {outputFolder}");

static class EffectFile
{
	static readonly Dictionary<string, int> RoleRegister = new Dictionary<string, int> { ["World"] = 0, ["View"] = 4, ["Projection"] = 8 };

	static string Transform(string vector, int register)
	{
		return "vec4(" + string.Join(", ", Enumerable.Range(register, 4).Select(r => $"dot({vector}, vs_uniforms_vec4[{r}])")) + ")";
	}

	/// <summary>
	/// Unlike mgfxc, which compiles each effect's own shader source, every asset gets this
	/// generated transform-then-colour vertex shader. The shaders differ only in whether the colour
	/// comes from a vertex attribute or from uniform register 12.
	/// </summary>
	static string VertexShader(bool vertexColor)
	{
		return "#ifdef GL_ES\nprecision highp float;\n#endif\n"
			+ "uniform vec4 vs_uniforms_vec4[13];\nuniform vec4 posFixup;\nattribute vec4 vs_v0;\n"
			+ (vertexColor ? "attribute vec4 vs_v1;\n" : "") + "varying vec4 vColor;\n"
			+ "void main()\n{\n"
			+ $"\tvec4 world = {Transform("vs_v0", 0)};\n\tvec4 view = {Transform("world", 4)};\n\tgl_Position = {Transform("view", 8)};\n"
			+ (vertexColor ? "\tvColor = vs_v1;\n" : "\tvColor = vs_uniforms_vec4[12];\n")
			+ "\tgl_Position.y = gl_Position.y * posFixup.y;\n\tgl_Position.xy += posFixup.zw * gl_Position.ww;\n\tgl_Position.z = gl_Position.z * 2.0 - gl_Position.w;\n}\n";
	}

	const string PixelShader = "#ifdef GL_ES\nprecision mediump float;\n#endif\nvarying vec4 vColor;\nvoid main()\n{\n\tgl_FragColor = vColor;\n}\n";

	static void WriteShader(BinaryWriter writer, bool vertex, string glsl, byte[] constantBuffers, (string Name, byte Usage)[] attributes)
	{
		byte[] code = Encoding.ASCII.GetBytes(glsl);
		writer.Write(vertex);
		writer.Write(code.Length);
		writer.Write(code);
		writer.Write((byte)0);
		writer.Write((byte)constantBuffers.Length);
		writer.Write(constantBuffers);
		writer.Write((byte)attributes.Length);
		foreach ((string name, byte usage) in attributes)
		{
			writer.Write(name);
			writer.Write(usage);
			writer.Write((byte)0);
			writer.Write((short)0);
		}
	}

	public static byte[] Mgfx(string[] colors, List<(string Name, string Type, string Role)> parameters, List<string> techniques)
	{
		MemoryStream body = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(body);
		bool vertexColor = colors.Contains("vertexcolor");
		List<(int Index, int Register)> bound = Enumerable.Range(0, parameters.Count).Where(i => parameters[i].Role != null).Select(i => (i, RoleRegister[parameters[i].Role])).ToList();
		foreach (string color in vertexColor ? new string[0] : colors.Distinct())
		{
			int index = parameters.FindIndex(p => p.Name == color && p.Type == "Vector4");
			bound.Add(index >= 0 ? (index, 12) : throw new InvalidDataException($"Colour parameter {color} is not a listed Vector4 parameter."));
		}
		writer.Write(1);
		writer.Write("vs_uniforms_vec4");
		writer.Write((short)(13 * 16));
		writer.Write(bound.Count);
		foreach ((int index, int register) in bound)
		{
			writer.Write(index);
			writer.Write((ushort)(register * 16));
		}
		writer.Write(2);
		WriteShader(writer, true, VertexShader(vertexColor), new byte[] { 0 }, vertexColor ? new[] { ("vs_v0", (byte)0), ("vs_v1", (byte)1) } : new[] { ("vs_v0", (byte)0) });
		WriteShader(writer, false, PixelShader, new byte[0], new (string, byte)[0]);
		writer.Write(parameters.Count);
		foreach ((string name, string type, string role) in parameters)
		{
			(byte kind, byte valueType, byte rows, byte columns) = type switch
			{
				"Matrix" => ((byte)2, (byte)3, (byte)4, (byte)4),
				"Vector4" => ((byte)1, (byte)3, (byte)1, (byte)4),
				"Vector3" => ((byte)1, (byte)3, (byte)1, (byte)3),
				"Vector2" => ((byte)1, (byte)3, (byte)1, (byte)2),
				"Single" => ((byte)0, (byte)3, (byte)1, (byte)1),
				"Texture2D" => ((byte)3, (byte)7, (byte)0, (byte)0),
				_ => throw new InvalidDataException($"Parameter {name} has unknown type {type}.")
			};
			writer.Write(kind);
			writer.Write(valueType);
			writer.Write(name);
			writer.Write("");
			writer.Write(0);
			writer.Write(rows);
			writer.Write(columns);
			writer.Write(0);
			writer.Write(0);
			// Default values are fixed here: a matrix gets 1 at indices 0, 5, 10 and 15 (the
			// identity), vectors get 1s and Single gets 0. mgfxc instead keeps the initial values
			// that the shader source declares.
			for (int i = 0; valueType == 3 && i < rows * columns; i++)
				writer.Write(kind == 2 ? (i % 5 == 0 ? 1f : 0f) : kind == 1 ? 1f : 0f);
		}
		writer.Write(techniques.Count);
		foreach (string technique in techniques)
		{
			// Each technique gets one pass, P0, pairing shader 0 with shader 1 and carrying no
			// blend, depth-stencil or rasterizer state. mgfxc instead writes the passes and render
			// states that each technique defines.
			writer.Write(technique);
			writer.Write(0);
			writer.Write(1);
			writer.Write("P0");
			writer.Write(0);
			writer.Write(0);
			writer.Write(1);
			writer.Write(false);
			writer.Write(false);
			writer.Write(false);
		}
		byte[] bodyBytes = body.ToArray();
		int key = unchecked((int)2166136261);
		foreach (byte b in bodyBytes)
			key = unchecked((key ^ b) * 16777619);
		MemoryStream effect = new MemoryStream();
		BinaryWriter effectWriter = new BinaryWriter(effect);
		effectWriter.Write(Encoding.ASCII.GetBytes("MGFX"));
		effectWriter.Write((byte)10);
		effectWriter.Write((byte)0);
		effectWriter.Write(key);
		effectWriter.Write(bodyBytes);
		effectWriter.Write(Encoding.ASCII.GetBytes("MGFX"));
		return effect.ToArray();
	}

	public static byte[] Xnb(byte[] mgfx)
	{
		MemoryStream content = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(content);
		writer.Write7BitEncodedInt(1);
		writer.Write("Microsoft.Xna.Framework.Content.EffectReader, MonoGame.Framework");
		writer.Write(0);
		writer.Write7BitEncodedInt(0);
		writer.Write7BitEncodedInt(1);
		writer.Write(mgfx.Length);
		writer.Write(mgfx);
		MemoryStream file = new MemoryStream();
		BinaryWriter fileWriter = new BinaryWriter(file);
		fileWriter.Write(Encoding.ASCII.GetBytes("XNBd"));
		fileWriter.Write((byte)5);
		fileWriter.Write((byte)0);
		fileWriter.Write(10 + (int)content.Length);
		fileWriter.Write(content.ToArray());
		return file.ToArray();
	}
}
