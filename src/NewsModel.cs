/*
 * Plain data for news entries: a common record, a message variant that carries the server's
 * resource-change response, and a list that holds received messages.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using DataWrapper;
using DortaLix;
using System.Collections.Generic;
public class NewsModel
{
    public NewsType type;
    public DateTime dateTime;
    public string title;
    public string content;
    public long id;
}

public class NewsMessageModel : NewsModel
{
    public Message.ResourceChangeRsp rsp;
}

public class NewsMessage
{
    public List<NewsMessageModel> messages = new List<NewsMessageModel>();
}
