/*
 * Displays one saved map bookmark as a list row and reports the user's actions back through three
 * events. Each event carries the bookmark stored by SetData, so SetData must run before any click
 * or save. SaveData sends the name typed into the input.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using GKClient;
using System;
using UnityEngine;

public class BookMarkItem : ViewListItem
{
	public UILabel lblK;
	public UILabel lblX;
	public UILabel lblY;
	public UILabel lblName;
	public UIInput txtName;
	public UIButton btnDelete;
	public UILabel newFlag;

	public event Action<GKView.BookMarkVO, string> OnTextChangeHandler;
	public event Action<GKView.BookMarkVO> OnDeleteBookmarkHandler;
	public event Action<GKView.BookMarkVO> OnClickBookmarkHandler;

	public static String TypeName = "BookMarkItem";
	GKView.BookMarkVO bookmark;
	public override String Type
	{
		get
		{
			return TypeName;
		}
	}

	public BookMarkItem()
	{
	}

	/// <summary>
	/// In edit mode the name label is hidden and the input and delete button are shown; otherwise
	/// the reverse. The new flag shows only when the bookmark's isNew is set.
	/// </summary>
	public void SetData(GKView.BookMarkVO bookmark, bool isEdit = false)
	{
		this.bookmark = bookmark;
		// NGUI's [u]...[/u] markup underlines each coordinate, so kingdom 5 shows as an underlined
		// "K: 5".
		this.lblK.text = "[u]K: " + bookmark.kingdomId + "[/u]";
		this.lblX.text = "[u]X: " + bookmark.x + "[/u]";
		this.lblY.text = "[u]Y: " + bookmark.y + "[/u]";
		this.lblName.text = bookmark.name;
		txtName.value = bookmark.name;
		this.newFlag.text = I18n.T("common.new");
		this.newFlag.gameObject.SetActive(bookmark.isNew);
		this.lblName.gameObject.SetActive(!isEdit);
		this.txtName.gameObject.SetActive(isEdit);
		this.btnDelete.gameObject.SetActive(isEdit);
		if (isEdit)
		{
			txtName.value = bookmark.name;
		}
	}

	public void OnDeleteBookMark()
	{
		if (OnDeleteBookmarkHandler != null) OnDeleteBookmarkHandler(bookmark);
	}

	public void OnClickBookMark()
	{
		if (OnClickBookmarkHandler != null) OnClickBookmarkHandler(bookmark);
	}

	/// <summary>
	/// Sends the input's current text, not lblName's, so the handler receives the edited name; the
	/// label itself is not changed here.
	/// </summary>
	public void SaveData()
	{
		if (OnTextChangeHandler != null) OnTextChangeHandler(bookmark, txtName.value);
	}
}
