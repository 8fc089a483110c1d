/*
 * Item type that carries its lootbox data in a settable property and adds no other behaviour.
 */
using Commands;
using Commands.custom;
using Model.Item;
using Model.User;
using UI.Views.Panels;
using UniRx;
using UnityEngine;
using Zenject;
using ModelItemCurrency = Model.Item.Currency;

public class Lootbox : Item
{
    public CALRIRO.Model.LootboxData FoodcourtData { get; set; }
}
