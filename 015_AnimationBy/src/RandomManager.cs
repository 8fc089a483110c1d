using System.Threading.Tasks;
using UnityEngine;

/// <summary>Rolls random numbers for the game's chances; a roll completes at once.</summary>
public class RandomManager
{
    public static readonly RandomManager Instance = new RandomManager();

    public Task<int> AsyncRandomInt(RandomIntRangeBehavior range) => Task.FromResult(Random.Range(range.Min, range.Max));
}
