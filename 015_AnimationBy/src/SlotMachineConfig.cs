/*
 * Looks up slot items by id and generates target digits for a spin. GenerateList works in blocks
 * of six positions, copying random digits forward and rerolling clashes; on a fresh array of six
 * or fewer entries only slot 0 is written, so RunCoroutine's call with 9 gives 9 followed by
 * zeros.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu()]
public class SlotMachineConfig : ScriptableObject
{
    public SlotItem[] SlotItemDatas;
    public SlotItem GetConfig(int id)
    {
        // Returns null when no item has the id.
        return SlotItemDatas.FirstOrDefault(x => x.Id == id);
    }

    public void GenerateList(ref int[] array, int firstId = -1)
    {
        int wallCount = 5;
        
        // Keeps the first entry within -1 to 9; the default leaves -1.
        array[0] = Mathf.Clamp(firstId, -1, 9);
        int index = 0;
        for (int i = 0; i < array.Length - 1; i+=(wallCount+1))
        {
            if (i != 0)
            {
                array[i] = 11;
            }

            for (int j = 1; j <= (wallCount + 1); j++)
            {
                if ((i + j) >= array.Length)
                    break;
                if(j == wallCount + 1)
                    array[i + j] = Random.Range(0, 10);
                if(array[i + j] == 0)
                    continue;
                // Copies a new nonzero digit either two or six places ahead, wrapping past the
                // end.
                int otherIndex = Random.Range(0, 2);
                if (otherIndex == 0 || (i != 0 && i + 1 != i))
                    index = GetIndex((i + j), 2, array.Length);
                else
                    index = GetIndex((i + j), wallCount + 1, array.Length);
                array[index] = array[i + j];
            }

            // Repeats until no nonzero entry in the block equals the entry two or six places
            // ahead.
            bool rerolled = true;
            while (rerolled)
            {
                rerolled = false;
                for (int j = 1; j <= (wallCount + 1); j++)
                {
                    if ((i + j) >= array.Length)
                        break;
                    if(array[i + j] == 0)
                        continue;
                    index = GetIndex((i + j), 2, array.Length);
                    int index2 = GetIndex((i + j), wallCount + 1, array.Length);
                    if(array[index] != array[i + j] && array[index2] != array[i + j])
                        continue;
                    array[i + j] = Random.Range(0, 10);
                    rerolled = true;
                } 
            }
        }

        // Each later block start, first set to 11, takes the value just after it unless it is the
        // last entry.
        for (int i = 0; i < array.Length - 1; i+=(wallCount+1))
        {
            if (i != 0 && i + 1 != array.Length)
            {
                index = GetIndex(i, 1, array.Length);
                array[i] = array[index];
            }
        }
    }

    private int GetIndex(int startIndex, int offset, int length)
    {
        // Wraps once past the end: start 6 plus offset 2 in a length of 8 gives 0.
        if(startIndex + offset >= length)
            return startIndex + offset - length;
        return startIndex + offset;
    }

    #region SlotItem Class

    [System.Serializable]
    public class SlotItem
    {
        public int Id;
        public Sprite Icon;
    }
    #endregion
}
