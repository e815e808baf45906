/*
 * Loads speed-up steps, each a ring threshold and a speed value stored in thousandths, and reports
 * when a change in ring count reaches a higher step.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Belletra
{
	public class DbSpeedUp
	{
		public int RingCount;
		public float UpSpeed;
	}

	public class DbCtrSpeedUp : DbCtrBase
	{
		List<DbSpeedUp> mInfo;

		public DbCtrSpeedUp()
		{
			mInfo = new List<DbSpeedUp>(16);
		}

		override public void Clear()
		{
			mInfo.Clear();
		}

		override public void Make(byte[] bytes, DbPackFileInfo fileInfo)
		{
			if (fileInfo == null){
				return;
			}

			int offset = fileInfo.offset;
			int end = fileInfo.end;

			while(offset < end){
				int ring = Utility.GetValueInt32(bytes, ref offset);
				int speedUp = Utility.GetValueInt32(bytes, ref offset);

				// Stored integers are thousandths, so 1500 becomes 1.5.
				float upSpeed = speedUp * 0.001f;

				DbSpeedUp p = new DbSpeedUp();
				p.RingCount = ring;
				p.UpSpeed = upSpeed;
				mInfo.Add(p);
			}
		}

		public DbSpeedUp GetDbSpeedUp(int index)
		{
			return mInfo[index];
		}

		public int Count { get { return mInfo.Count; } }

		public int LevelMax { get { return Count; } }

		/// <summary>
		/// Each threshold is scaled by ring_rate, truncated and kept at least 1, and the last index
		/// reached by each ring count is kept. Example: thresholds 10 and 20 with ring_rate 0.5
		/// become 5 and 10, so going from 4 to 6 rings gives level 1 and entry 0's speed; it
		/// returns false when the index does not rise.
		/// </summary>
		public bool GetUpSpeed(int prev_ring, int crnt_ring, float ring_rate, out int level, out float up_speed)
		{
			bool is_speed_up = false;

			up_speed = 0;
			level = 0;

			int prev_index = -1;
			int crnt_index = -1;

			for(int i = 0; i < Count; i++){
				DbSpeedUp p = GetDbSpeedUp(i);

				int ring_count = (int)(p.RingCount * ring_rate);

				ring_count = Mathf.Max(1, ring_count);

				if (prev_ring >= ring_count){
					prev_index = i;
				}
				if (crnt_ring >= ring_count){
					crnt_index = i;
				}
			}

			if (prev_index < crnt_index){
				up_speed = GetDbSpeedUp(crnt_index).UpSpeed;
				level = crnt_index + 1;

				is_speed_up = true;
			}

			return is_speed_up;
		}
	}
}
