/*
 * Holds the game's images as PNG byte arrays, decoded from base64 text when the class is first
 * used. The host and the tests tell which image a sprite shows by comparing its texture's bytes to
 * these public static fields by reference.
 */
using System;

// The game's images. The art is missing: each is a blank (transparent) PNG placeholder of the size the layout implies.
public class Res{
	/// <summary>
	/// These consts are private, so they are not among the public fields Program.Shows scans. Only
	/// the byte arrays below can name an image.
	/// </summary>
	const string p12x20="iVBORw0KGgoAAAANSUhEUgAAAAwAAAAUCAYAAAC58NwRAAAAEUlEQVR42mNgGAWjYBQMJwAAA9QAAcDtuRsAAAAASUVORK5CYII=";
	const string p32x32="iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAYAAABzenr0AAAAGklEQVR42u3BAQEAAACCIP+vbkhAAQAAAO8GECAAAcm1w7EAAAAASUVORK5CYII=";
	const string p48x32="iVBORw0KGgoAAAANSUhEUgAAADAAAAAgCAYAAABU1PscAAAAHElEQVR42u3BAQEAAACCIP+vbkhAAQAAAAAAbwYYIAAB6JrTzwAAAABJRU5ErkJggg==";
	const string p16x64="iVBORw0KGgoAAAANSUhEUgAAABAAAABACAYAAAATffeWAAAAG0lEQVR42u3BgQAAAADDoPlT3+AEVQEAAAB8AxBAAAG9PLePAAAAAElFTkSuQmCC";
	const string p128x128="iVBORw0KGgoAAAANSUhEUgAAAIAAAACACAYAAADDPmHLAAAAVklEQVR42u3BMQEAAADCoPVPbQwfoAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAOBvAI8AAYr5gj4AAAAASUVORK5CYII=";

	/// <summary>
	/// Each field makes its own decoding call, so fields built from the same text are separate
	/// arrays with equal bytes. Because images are told apart by reference, c0 and c1 still name
	/// different images, as Assert.Same on Res.c1 needs.
	/// </summary>
	public static byte[] c0=Convert.FromBase64String(p12x20);
	public static byte[] c1=Convert.FromBase64String(p12x20);
	public static byte[] c2=Convert.FromBase64String(p12x20);
	public static byte[] c3=Convert.FromBase64String(p12x20);
	public static byte[] c4=Convert.FromBase64String(p12x20);
	public static byte[] c5=Convert.FromBase64String(p12x20);
	public static byte[] c6=Convert.FromBase64String(p12x20);
	public static byte[] c7=Convert.FromBase64String(p12x20);
	public static byte[] c8=Convert.FromBase64String(p12x20);
	public static byte[] c9=Convert.FromBase64String(p12x20);
	public static byte[] point=Convert.FromBase64String(p12x20);
	public static byte[] backspace=Convert.FromBase64String(p32x32);
	public static byte[] question=Convert.FromBase64String(p32x32);
	public static byte[] refr=Convert.FromBase64String(p32x32);
	public static byte[] f1=Convert.FromBase64String(p48x32);
	public static byte[] f2=Convert.FromBase64String(p48x32);
	public static byte[] f3=Convert.FromBase64String(p48x32);
	public static byte[] f4=Convert.FromBase64String(p16x64);
	public static byte[] win=Convert.FromBase64String(p128x128);
}
