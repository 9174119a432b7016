/*
 * Checks the generated sticker and album page tables against their id enums. For each enum value,
 * the row found by id, by name and through both GetGenRow overloads must be the same object.
 * rowNames must hold the name at the enum's integer position. Unknown names must give null.
 */
using System;
using Google2u;
using Xunit;

/// <summary>
/// The Google2u tables (src/Google2u): a row found by its id and by its name is the same row.
/// </summary>
public class TableTests : TestGame
{
    [Fact]
    public void StickerIdAndNameFindSameRow()
    {
        Stickers table = Stickers.Instance;
        Array ids = Enum.GetValues(typeof(Stickers.rowIds));
        // Ids, rows and names must all have the same count, so no row lacks an id.
        Assert.Equal(ids.Length, table.Rows.Count);
        Assert.Equal(ids.Length, table.rowNames.Length);
        foreach (Stickers.rowIds id in ids)
        {
            string name = id.ToString();
            StickersRow row = table.GetRow(id);
            Assert.Equal(name, table.rowNames[(int)id]);
            Assert.Same(row, table.GetRow(name));
            Assert.Same(row, table.GetGenRow(id));
            Assert.Same(row, table.GetGenRow(name));
            // The Type entry is skipped; every other row carries its id's number, one of three
            // rarities and a page that exists in the page enum.
            if (id != Stickers.rowIds.Type)
            {
                Assert.Equal(((int)id).ToString(), row._Number);
                Assert.Contains(row._Type, new[] { "Common", "Uncommon", "Rare" });
                Assert.True(Enum.IsDefined(typeof(AlbumPages.rowIds), row._AlbumId), name + " has page " + row._AlbumId);
            }
        }
        Assert.Equal("Coral reef", table.GetRow("Id_beach1")._Name);
        Assert.Equal("Man of religion", table.GetRow(Stickers.rowIds.Id_wedding6)._Name);
    }

    [Fact]
    public void StickerUnknownNameGivesNull()
    {
        Stickers table = Stickers.Instance;
        // Lookup by name is exact and case-sensitive: a different capital, an unused number, empty
        // and null each give null rather than throwing.
        foreach (string name in new[] { "Id_Beach1", "Id_beach0", "", null })
        {
            Assert.Null(table.GetRow(name));
            Assert.Null(table.GetGenRow(name));
        }
    }

    [Fact]
    public void AlbumPageIdAndNameFindSameRow()
    {
        AlbumPages table = AlbumPages.Instance;
        Array ids = Enum.GetValues(typeof(AlbumPages.rowIds));
        Assert.Equal(ids.Length, table.Rows.Count);
        foreach (AlbumPages.rowIds id in ids)
        {
            string name = id.ToString();
            AlbumPagesRow row = table.GetRow(id);
            Assert.Equal(name, table.rowNames[(int)id]);
            Assert.Same(row, table.GetRow(name));
            Assert.Same(row, table.GetGenRow(id));
            Assert.Same(row, table.GetGenRow(name));
            // A page's name is its enum name without the first three characters, with the Cyrillic
            // С replaced by a Latin C.
            Assert.Equal(name.Substring(3).Replace('С', 'C'), row._Name);
        }
        Assert.Null(table.GetRow("ID_Nowhere"));
        // Lower-case "id_beach" misses, matching the case-sensitive sticker lookup.
        Assert.Null(table.GetGenRow("id_beach"));
    }
}
