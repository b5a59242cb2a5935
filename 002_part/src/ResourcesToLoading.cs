/*
 * Keeps a static, de-duplicated list of pool names and instance counts, then reserves those pools
 * a few per frame under a real-time budget. Clear resets the list, cursor and completed flag. Add
 * merges repeated names. Process advances the cursor until the end, where completed becomes true.
 * IsBusy and Progress let a loader decide when to call Process and how full to draw a bar.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ResourcesToLoading
{
    public struct Resource
    {
        public string name;
        public int count;
        public void SetCount(int count)
        {
            this.count = count;
        }
    }

    public static List<Resource> list = new List<Resource>();
    public static int cursor = 0;
    public static bool completed = false;

    public static float Progress
    {
        get
        {
            if (list.Count == 0)
                return 1f;
            // Counts the current item as done, so the value reaches 1 at the last item and stays
            // there. For example, cursor 2 of 10 gives 0.3.
            return Mathf.Min(cursor + 1f, list.Count) / list.Count;
        }
    }

    public static bool IsBusy
    {
        // An empty list is never busy. Because completed is only set by Process, an empty list
        // never reports completed either.
        get { return list.Count > 0 && !completed; }
    }

    public static bool IsCompleted
    {
        get { return completed; }
    }

    public static void Clear()
    {
        list.Clear();
        cursor = 0;
        completed = false;
    }

    public static void Add(string name, int count)
    {
        // Lowercasing makes the duplicate check ignore case, and the pool is reserved under the
        // lowercased name.
        name = name.ToLower();
        int index = -1;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].name == name)
            {
                index = i;
                break;
            }
        }

        if (index != -1)
        {
            // A repeated name keeps the larger count. For example, adding "A" 2 and then "a" 5
            // leaves one entry with 5.
            if (count > list[index].count)
            {
                // List items are struct copies, so the changed copy has to be stored back; calling
                // SetCount on list[index] directly would change only a temporary.
                var resource = list[index];
                resource.SetCount(count);
                list[index] = resource;
            }
        }
        else
        {
            list.Add(new Resource()
            {
                name = name,
                count = count,
            });
        }
    }

    public static void Process(float timeLimit = 0.05f)
    {
        var timeStart = Time.realtimeSinceStartup;
        // The time check runs before each item, so at least one item is handled per call, and a
        // slow reservation can run past the budget.
        while (cursor < list.Count && Time.realtimeSinceStartup - timeStart < timeLimit)
        {
            var count = list[cursor].count;
            if (count >= 5)
                count += 3; // 대량으로 주문할 프리팹의 경우 프리로드된 상태로 시작하여 메모리 부하를 방지시킨다.

            CCSys.ReservePool(list[cursor].name, count, false);
            cursor++;
            if (cursor == list.Count)
                completed = true;
        }
    }

}
