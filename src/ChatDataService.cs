/*
 * Stores chat records in one ChatDataSet per message type. AddStoreType must register a type
 * before Push or Sync can find it, and records pushed for an unregistered type are dropped. Every
 * lookup stops at the first set with a matching type, so a second registration of the same type is
 * never used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//data container
public class ChatDataService
{

    private List<ChatDataSet> DataSets;

    public ChatDataService()
    {
        DataSets = new List<ChatDataSet>();
    }

    //填充存储对象
    public void AddStoreType(ChatMsgType type, int maxCount)
    {
        DataSets.Add(new ChatDataSet((int)type, maxCount));
    }

    //存储一个数据
    public void Push(int type, System.Object args)
    {
        for (int i = 0; i < DataSets.Count; i++)
        {
            if (DataSets[i]._type == type)
            {
                DataSets[i].AddRecord(args);
                break;
            }
        }
    }

    //同步一组数据
    public void Sync(ChatMsgType type, ref List<System.Object> list)
    {
        // The list is cleared first, so an unregistered type leaves it empty.
        list.Clear();
        for (int i = 0; i < DataSets.Count; i++)
        {
            if (DataSets[i]._type == (int)type)
            {
                for (int j = 0; j < DataSets[i].DataCount; j++)
                {
                    list.Add(DataSets[i].GetObjectAt(j));
                }
                break;
            }
        }
    }

    //清空
    public void ClearAll()
    {
        // This removes the registrations too, so AddStoreType is needed again afterwards;
        // ClearByType empties one set and keeps it.
        DataSets.Clear();
    }

    //清空某结构
    public void ClearByType(int type)
    {
        for (int i = 0; i < DataSets.Count; i++)
        {
            if (DataSets[i]._type == type)
            {
                DataSets[i].Clear();
                break;
            }
        }
    }
}
