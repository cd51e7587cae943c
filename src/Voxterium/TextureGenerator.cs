/*
 * Generates grey noise textures on the graphics device and hands them out in rotation.
 * GenerateTextures fills 21 full-size frames, one half-size and one quarter-size texture, and 21
 * frames each at 10, 6 and 4 pixels square, lighter at the border when UseBorders is set. The
 * Next…Frame methods then cycle through the matching list, so GenerateTextures must run first; on
 * an empty list they throw ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

public sealed class TextureGenerator
{
	/// <summary>
	/// Read only while textures are generated; changing it afterwards leaves existing textures as
	/// they are.
	/// </summary>
	public bool UseBorders;

	private List<Texture2D> fullFrames;

	public Texture2D HalfSizeNoise;

	public Texture2D QuarterSizeNoise;

	private List<Texture2D> tenPixelFrames;

	private List<Texture2D> sixPixelFrames;

	private List<Texture2D> fourPixelFrames;

	private int tenPixelIndex;

	private int sixPixelIndex;

	private int fourPixelIndex;

	private int fullIndex;

	private int width;

	private int height;

	/// <summary>
	/// Sizes use integer division, so width 33 gives a half width of 16 and a quarter width of 8.
	/// </summary>
	private int halfWidth;

	private int halfHeight;

	private int quarterWidth;

	private int quarterHeight;

	private int tenPixelSize = 10;

	private int sixPixelSize = 6;

	private int fourPixelSize = 4;

	/// <summary>
	/// Frames per animated list; the half-size and quarter-size noise get a single texture each.
	/// </summary>
	private int frameCount = 21;

	public TextureGenerator(int width, int height)
	{
		this.UseBorders = true;
		this.fullFrames = new List<Texture2D>();
		this.fullIndex = 0;
		this.width = width;
		this.height = height;
		this.halfWidth = this.width / 2;
		this.halfHeight = this.height / 2;
		this.quarterWidth = this.halfWidth / 2;
		this.quarterHeight = this.halfHeight / 2;
		this.tenPixelFrames = new List<Texture2D>();
		this.sixPixelFrames = new List<Texture2D>();
		this.fourPixelFrames = new List<Texture2D>();
	}

	/// <summary>
	/// The index advances before the read, so with 21 frames the first call returns frame 1 and the
	/// sequence runs 1 to 20, then 0.
	/// </summary>
	public Texture2D NextTenPixelFrame()
	{
		this.tenPixelIndex++;
		if (this.tenPixelIndex >= this.tenPixelFrames.Count)
		{
			this.tenPixelIndex = 0;
		}
		return this.tenPixelFrames[this.tenPixelIndex];
	}

	public Texture2D NextSixPixelFrame()
	{
		this.sixPixelIndex++;
		if (this.sixPixelIndex >= this.sixPixelFrames.Count)
		{
			this.sixPixelIndex = 0;
		}
		return this.sixPixelFrames[this.sixPixelIndex];
	}

	public Texture2D NextFourPixelFrame()
	{
		this.fourPixelIndex++;
		if (this.fourPixelIndex >= this.fourPixelFrames.Count)
		{
			this.fourPixelIndex = 0;
		}
		return this.fourPixelFrames[this.fourPixelIndex];
	}

	public Texture2D NextFullFrame()
	{
		this.fullIndex++;
		if (this.fullIndex >= this.fullFrames.Count)
		{
			this.fullIndex = 0;
		}
		return this.fullFrames[this.fullIndex];
	}

	public void GenerateTextures()
	{
		// One array serves every frame: it is refilled and uploaded with SetData, which copies the
		// pixels into the texture.
		Microsoft.Xna.Framework.Color[] pixels = new Microsoft.Xna.Framework.Color[this.width * this.height];
		for (int i = 0; i < this.frameCount; i++)
		{
			for (int x = 0; x < this.width; x++)
			{
				for (int y = 0; y < this.height; y++)
				{
					int shade;
					// Full-size frames get a 2-pixel border shaded 245–255 and an interior shaded
					// 100–149, since Random.Next excludes the upper bound.
					if (this.UseBorders && (x < 2 || y < 2 || x >= this.width - 2 || y >= this.height - 2))
					{
						shade = Renderer.Rng.Next(245, 256);
						pixels[x + y * this.width] = new Microsoft.Xna.Framework.Color(shade, shade, shade);
					}
					else
					{
						shade = Renderer.Rng.Next(100, 150);
						pixels[x + y * this.width] = new Microsoft.Xna.Framework.Color(shade, shade, shade);
					}
				}
			}
			this.fullFrames.Add(new Texture2D(Renderer.Device, this.width, this.height));
			// This indexing relies on fullFrames being empty at the start; a second call would
			// append new textures but overwrite the first 21.
			this.fullFrames[i].SetData<Microsoft.Xna.Framework.Color>(pixels);
		}
		pixels = new Microsoft.Xna.Framework.Color[this.halfWidth * this.halfHeight];
		for (int x = 0; x < this.halfWidth; x++)
		{
			for (int y = 0; y < this.halfHeight; y++)
			{
				int shade;
				// The border here is 1 pixel wide: x > halfWidth - 2 selects only the last column,
				// and the interior is darker, at 100–124.
				if (this.UseBorders && (x < 1 || y < 1 || x > this.halfWidth - 2 || y > this.halfHeight - 2))
				{
					shade = Renderer.Rng.Next(245, 256);
					pixels[x + y * this.halfWidth] = new Microsoft.Xna.Framework.Color(shade, shade, shade);
				}
				else
				{
					shade = Renderer.Rng.Next(100, 125);
					pixels[x + y * this.halfWidth] = new Microsoft.Xna.Framework.Color(shade, shade, shade);
				}
			}
		}
		this.HalfSizeNoise = new Texture2D(Renderer.Device, this.halfWidth, this.halfHeight);
		this.HalfSizeNoise.SetData<Microsoft.Xna.Framework.Color>(pixels);
		pixels = new Microsoft.Xna.Framework.Color[this.quarterWidth * this.quarterHeight];
		for (int x = 0; x < this.quarterWidth; x++)
		{
			for (int y = 0; y < this.quarterHeight; y++)
			{
				int shade;
				if (this.UseBorders && (x < 1 || y < 1 || x > this.quarterWidth - 2 || y > this.quarterHeight - 2))
				{
					shade = Renderer.Rng.Next(245, 256);
					pixels[x + y * this.quarterWidth] = new Microsoft.Xna.Framework.Color(shade, shade, shade);
				}
				else
				{
					shade = Renderer.Rng.Next(100, 125);
					pixels[x + y * this.quarterWidth] = new Microsoft.Xna.Framework.Color(shade, shade, shade);
				}
			}
		}
		this.QuarterSizeNoise = new Texture2D(Renderer.Device, this.quarterWidth, this.quarterHeight);
		this.QuarterSizeNoise.SetData<Microsoft.Xna.Framework.Color>(pixels);
		this.AddFrames(this.tenPixelSize, this.tenPixelFrames);
		this.AddFrames(this.sixPixelSize, this.sixPixelFrames);
		this.AddFrames(this.fourPixelSize, this.fourPixelFrames);
	}

	/// <summary>
	/// Appends frameCount square textures of the given size; their 1-pixel border, shaded 150–174,
	/// is dimmer than the big textures' border, and the interior is 100–149. The frames[i] indexing
	/// likewise relies on the list starting empty.
	/// </summary>
	public void AddFrames(int size, List<Texture2D> frames)
	{
		Microsoft.Xna.Framework.Color[] pixels = new Microsoft.Xna.Framework.Color[size * size];
		for (int i = 0; i < this.frameCount; i++)
		{
			for (int x = 0; x < size; x++)
			{
				for (int y = 0; y < size; y++)
				{
					int shade;
					if (this.UseBorders && (x < 1 || y < 1 || x >= size - 1 || y >= size - 1))
					{
						shade = Renderer.Rng.Next(150, 175);
						pixels[x + y * size] = new Microsoft.Xna.Framework.Color(shade, shade, shade);
					}
					else
					{
						shade = Renderer.Rng.Next(100, 150);
						pixels[x + y * size] = new Microsoft.Xna.Framework.Color(shade, shade, shade);
					}
				}
			}
			frames.Add(new Texture2D(Renderer.Device, size, size));
			frames[i].SetData<Microsoft.Xna.Framework.Color>(pixels);
		}
	}
}
