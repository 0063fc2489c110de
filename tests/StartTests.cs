/*
 * Plays the opening of Stage00: toolbar buttons, the UseTest and GetTest calls with their texts,
 * close-up and inventory, moving right and back, then the map.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void Stage00_PlaysThroughTheStart ()
	{
		Play p = new Play ("Stage00");
		Assert.True (p.Saw ("buttons: left right map hint menu"));
		p.Do ("call UseTest");
		Assert.True (p.Saw ("text: (Common #1) "));
		p.Do ("press back", "call GetTest");
		Assert.True (p.Saw ("close-up: item_dummy_01"));
		Assert.True (p.Saw ("items: item_dummy_01"));
		p.Do ("press back", "press close", "call UseTest");
		Assert.True (p.Saw ("text: (Common #7) "));
		// After the second UseTest the item list is empty.
		Assert.Empty (p.M.item.item_state);
		p.Do ("press back", "press close", "press right");
		Assert.True (p.Saw ("screen: 1 Top"));
		p.Do ("press left", "press map");
		Assert.True (p.Saw ("map: open"));
		p.Do ("press place 3");
		Assert.True (p.Saw ("label: Dining"));
	}
}
