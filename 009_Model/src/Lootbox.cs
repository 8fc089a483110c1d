using Commands;
using Commands.custom;
using Commands.Global.Item.Lootbox;
using Commands.Global.Item.Lootbox.Free;
using Model.Item;
using Model.User;
using UI.Controllers;
using UI.Controllers.App;
using UI.Controllers.UI;
using UI.Views.Dialogs;
using UI.Views.ItemLibrary;
using UI.Views.Panels;
using UniRx;
using UnityEngine;
using Utils.Extensions;
using Zenject;
using ModelItemCurrency = Model.Item.Currency;

public class Lootbox : Item
{
    /// <summary>
    /// Holds the lootbox data; the property name does not follow the type's name.
    /// </summary>
    public CALRIRO.Model.LootboxData FoodcourtData { get; set; }
}
