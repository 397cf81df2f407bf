/*
 * Parses a month-card row into its cost, duration, daily diamond count and description.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



[Serializable]
    public class MonthCardConfigData : LocalDataBase
    {

        [Serializable]
        public struct ActivityNode
        {
            public int index;
            public List<int> activitys;
        }

        public int cost_money;
        public int duration_time;
        public int day_diamond;
        public string description;

        /// <summary>
        /// Column 4 is not read and the description comes from column 5, so a row needs at least
        /// six columns.
        /// </summary>
        public override void initWithStr(string strData, char splitChar = ',')
        {
            string[] datas = strData.Split(splitChar);
            id = getInt(datas[0]);
            cost_money = getInt(datas[1]);
            duration_time = getInt(datas[2]);
            day_diamond = getInt(datas[3]);
            description = datas[5];
        }
    }
