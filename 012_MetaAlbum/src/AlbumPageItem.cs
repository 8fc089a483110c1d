/*
 * Holds the album config entries that are shown together on one album page.
 */
using System.Collections.Generic;
using MetaAlbum.Model;
using Model.User;
using UnityEngine;
using UnityEngine.UI;

public class AlbumPageItem
{
    public List<AlbumConfig.AlbumItem> albumItems;
}
