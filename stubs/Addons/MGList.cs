// Stand-in for SyroLio.UI.Controls (MGList): a list that asks its controller for rows and stacks them one row height apart.
using System.Collections.Generic;
using UnityEngine;

namespace SyroLio.UI.Controls
{
    public interface MGListController
    {
        MonoBehaviour GetListRow(MGList list, int rowIndex);
        int GetListRowCount(MGList list);
        float GetListRowHeight(MGList list);
    }

    public class MGList : MonoBehaviour
    {
        public MonoBehaviour controller;   // implements MGListController
        public List<MonoBehaviour> rows = new List<MonoBehaviour>();
        [System.NonSerialized] readonly Queue<MonoBehaviour> pool = new Queue<MonoBehaviour>();

        // Asks for rows that have none yet, recycles extra ones, places row i at (0, -i * height, 0).
        public void Redraw()
        {
            var c = controller as MGListController;
            if (c == null) return;
            int count = c.GetListRowCount(this);
            float height = c.GetListRowHeight(this);
            while (rows.Count > count)
            {
                Recycle(rows[rows.Count - 1]);
                rows.RemoveAt(rows.Count - 1);
            }
            for (int i = rows.Count; i < count; i++) rows.Add(c.GetListRow(this, i));
            for (int i = 0; i < rows.Count; i++)
            {
                rows[i].transform.parent = transform;
                rows[i].transform.localPosition = new Vector3(0f, -i * height, 0f);
                rows[i].gameObject.SetActive(true);
            }
        }

        // All shown rows go to the pool; the next Redraw asks for every row again.
        public void InvalidateData()
        {
            foreach (MonoBehaviour row in rows) Recycle(row);
            rows.Clear();
        }

        // A recycled row, reactivated, or null.
        public MonoBehaviour DequeueRow()
        {
            while (pool.Count > 0)
            {
                MonoBehaviour row = pool.Dequeue();
                if (row == null) continue;
                row.gameObject.SetActive(true);
                return row;
            }
            return null;
        }

        void Recycle(MonoBehaviour row)
        {
            if (row == null) return;
            row.gameObject.SetActive(false);
            pool.Enqueue(row);
        }
    }
}
