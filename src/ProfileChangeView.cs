using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Welrinor.Mogas.API;

/// <summary>
/// The avatar picker of the tournament profile: one AvtaarView per avatar; tapping one makes it
/// the player's avatar.
/// </summary>
public class ProfileChangeView : EverActivePopup
{
    [Serializable]
    public class ProfileAvtaar
    {
        public int Id;
        public Sprite Sprite;
        public Color Color;
    }

    public List<ProfileAvtaar> PlayerProfileAvtaars;
    /// <summary>The hidden template that each avatar's view is cloned from, beside it.</summary>
    public AvtaarView AvtaarReference;

    private readonly List<AvtaarView> views = new List<AvtaarView>();
    private int selectedId = -1;

    /// <summary>Builds the avatar views once; later calls only refresh the selection.</summary>
    public void Initialize()
    {
        if (views.Count == 0)
        {
            foreach (ProfileAvtaar avtaar in PlayerProfileAvtaars)
            {
                AvtaarView view = Instantiate(AvtaarReference);
                view.transform.SetParent(AvtaarReference.transform.parent, false);
                view.SetAvtaarImage(avtaar.Sprite, avtaar.Color, avtaar.Id);
                int id = avtaar.Id;
                view.GetComponent<Button>().onClick.AddListener(() => OnAvtaarClick(id));
                view.gameObject.SetActive(true);
                views.Add(view);
            }
        }
        SetSelectionID(selectedId);
    }

    /// <summary>The avatar with this id, or the first one for an unknown id.</summary>
    public ProfileAvtaar GetAvtarFromId(int id)
    {
        return PlayerProfileAvtaars.Find(a => a.Id == id) ?? PlayerProfileAvtaars[0];
    }

    public void SetSelectionID(int id)
    {
        selectedId = id;
        foreach (AvtaarView view in views)
        {
            view.Selection.SetActive(view.Id == id);
        }
    }

    private void OnAvtaarClick(int id)
    {
        MogasTourneyManager.Instance.LocalTourneyData.PlayerProfileId = id;
        SetSelectionID(id);
        Hide();
    }
}
