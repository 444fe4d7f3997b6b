using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelDataTests
{
	[Fact]
	public void LayoutWrittenByBleedXmlReadsBackWithItsParameters()
	{
		string dir = Path.Combine(Path.GetTempPath(), "level-" + Guid.NewGuid().ToString("N")) + "/";
		Directory.CreateDirectory(dir);
		var data = new UserData { _layout = new[] {
			new PlacedPrefabData { name = "Basket", pos = new Vector3(4, 2.5f, 0), scale = new Vector3(2, 1, 1), rotation = Quaternion.Euler(0, 0, 30),
				@params = new[] { new BLEEDParam { name = "InitialZoom", value = 7.5f, stringValue = "x" } } } } };
		BLEEDXML.WriteObjectToXML(data, dir, "Layout");
		var back = (UserData)BLEEDXML.ReadObjectFromXML(new UserData(), dir, "Layout");
		Directory.Delete(dir, true);

		PlacedPrefabData p = back._layout[0];
		Assert.Equal("Basket", p.name);
		Assert.Equal(new Vector3(4, 2.5f, 0), p.pos);
		Assert.Equal(new Vector3(2, 1, 1), p.scale);
		Assert.Equal(30f, p.rotation.eulerAngles.z, 3);
		Assert.Equal("InitialZoom", p.@params[0].name);
		Assert.Equal(7.5f, p.@params[0].value);
	}
}
