/*
 * Loads road pattern records from a packed byte range into a dictionary keyed by id and answers
 * lookups by id. Make must run before lookups find anything, and Clear empties the table so it can
 * be reloaded.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Belletra
{
	public class DbCtrRoadPattern : DbCtrBase
	{
		Dictionary<int, DbRoadPatternInfo> mDic;

		public DbCtrRoadPattern()
		{
			mDic = new Dictionary<int, DbRoadPatternInfo>();
		}

		override public void Clear()
		{
			mDic.Clear();
		}

		/// <summary>
		/// Reads records back to back from fileInfo.offset until fileInfo.end; a null fileInfo
		/// leaves the table unchanged. A repeated id makes Dictionary.Add throw.
		/// </summary>
		override public void Make(byte[] bytes, DbPackFileInfo fileInfo)
		{
			if (fileInfo == null){
				return;
			}

			int offset = fileInfo.offset;
			int end = fileInfo.end;
			
			while(offset < end){
				int id = Utility.GetValueInt32(bytes, ref offset);
				int basic_speed = Utility.GetValueByte(bytes, ref offset);
				int min_speed = Utility.GetValueByte(bytes, ref offset);
				int max_speed = Utility.GetValueByte(bytes, ref offset);
				int basic_curve = Utility.GetValueByte(bytes, ref offset);
				int min_curve = Utility.GetValueByte(bytes, ref offset);
				int max_curve = Utility.GetValueByte(bytes, ref offset);
				int basic_length = Utility.GetValueByte(bytes, ref offset);
				int min_length = Utility.GetValueByte(bytes, ref offset);
				int max_length = Utility.GetValueByte(bytes, ref offset);

				// Skips three reserved bytes so the next record starts at its own id.
				for(int i = 0; i < 3; i++){
					offset++;				// reserve
				}

				DbRoadPatternInfo d = new DbRoadPatternInfo(id, basic_speed, min_speed, max_speed, basic_curve,
				                                            min_curve, max_curve, basic_length, min_length, max_length);

				mDic.Add(d.id, d);
			}
		}

		/// <summary>
		/// Returns null rather than throwing when the id was never loaded.
		/// </summary>
		public DbRoadPatternInfo GetDbRoadPatternInfoById(int id)
		{
			if (IsExistInfoById(id)){
				return mDic[id];
			}

			return null;
		}

		public bool IsExistInfoById(int id)
		{
			if (mDic != null){
				if (mDic.ContainsKey(id)){
					return true;
				}
			}

			return false;
		}
	}
}
