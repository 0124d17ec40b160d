/*
 * Plain data holders for video-site playlist results: each playlist entry pairs a video id with a
 * snippet, whose thumbnails field holds four sized images. A separate class holds one string per
 * stream quality plus an audio URL. Counts, sizes and dates are all kept as strings, so callers
 * must parse them.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class YoutubePlaylistItems
{
    public string videoId;
    public YoutubeSnippet snippet;
}

/// <summary>
/// This is the only class here marked serializable, so only it can be stored by Unity's serializer.
/// </summary>
[Serializable]
public class YoutubeResultIds
{
    public string lowQuality;
    public string standardQuality;
    public string mediumQuality;
    public string hdQuality;
    public string fullHdQuality;
    public string ultraHdQuality;
    public string bestFormatWithAudioIncluded;
    public string audioUrl;
}

public class YoutubeSnippet
{
    public string publishedAt;
    public string channelId;
    public string title;
    public string description;
    public YoutubeTumbnails thumbnails;
    public string channelTitle;
    public string[] tags;
    public string categoryId;
}

public class YoutubeStatistics
{
    public string viewCount;
    public string likeCount;
    public string dislikeCount;
    public string favoriteCount;
    public string commentCount;
}

public class YoutubeTumbnails
{
    public YoutubeThumbnailData defaultThumbnail;
    public YoutubeThumbnailData mediumThumbnail;
    public YoutubeThumbnailData highThumbnail;
    public YoutubeThumbnailData standardThumbnail;
}

public class YoutubeThumbnailData
{
    public string url;
    public string width;
    public string height;
}
