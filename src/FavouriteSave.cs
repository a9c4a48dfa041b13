/*
 * Serializable save data: a list of favourites, each pairing a lesson with an English word.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FavouriteSave
{
    public List<FavouriteSaveContainer> favouriteList = new List<FavouriteSaveContainer>();
}

[Serializable]
public class FavouriteSaveContainer
{
    public string lesson;
    public string EnglishWord;
}
