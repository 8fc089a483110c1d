/*
 * Holds the items that are selected in the album.
 */
using Model.Item;
using UnityEngine;

namespace MetaAlbum.Model
{
    public class AlbumData
    {
        public IItem[] selectedItems;
    }
}
