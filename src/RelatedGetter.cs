/*
 * Fetches a list of scenes related to sceneId and caches their preview images under the project's
 * Resources/RelatedPictures folder. Start runs CallGetRelated, which first waits for GetRelateds.
 * GetRelateds downloads the list once per language, stores each response as a text file and parses
 * the first successful response into relateds. Only after that does LoadImages download the wide
 * image for each entry, since it depends on relateds being filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Boo.Lang.Runtime;
using LitJson;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RelatedScene
{
	public string sceneId;
	public string category;
	
	public RelatedScene(string _id, string _category)
	{
		sceneId = _id;
		category = _category;
	}
}

[Serializable]
public class RelatedGetter : MonoBehaviour
{
	public string sceneId;
	public string version;
	public string[] languages;
	public RelatedScene[] relateds;
	/// <summary>
	/// Also works as a run-once flag: once a download has been created, later GetRelateds calls do
	/// nothing.
	/// </summary>
	private DownloadStruct wwwRelatedData;
	private string relatedUrl;
	private string baseUrl;
	private string smallImage;
	private string wideImage;
	
	public RelatedGetter()
	{
		sceneId = "emberi_test";
		version = "2.0";
		languages = new string[0];
		relateds = new RelatedScene[0];
		relatedUrl = "http://www.lexicon-portal.example/lexikon.php?acmd=related_json&azon=";
		baseUrl = "http://www.lexicon-portal.example";
		smallImage = "/110.jpg";
		wideImage = "/960.jpg";
	}
	
	public virtual IEnumerator GetRelateds()
	{
		if (wwwRelatedData == null)
		{
			bool parsed = false;
			if (!System.IO.Directory.Exists(Application.dataPath + "/Resources/RelatedPictures"))
			{
				UnityEngine.Debug.Log("Nem létezik a RelatedPictures mappa. Létrehozom.");
				System.IO.Directory.CreateDirectory(Application.dataPath + "/Resources/RelatedPictures");
			}
			string lang = null;
			IEnumerator enumerator = languages.GetEnumerator();
			while (enumerator.MoveNext())
			{
				object obj = enumerator.Current;
				if (!(obj is string))
				{
					obj = RuntimeServices.Coerce(obj, typeof(string));
				}
				lang = (string)obj;
				// The request carries sceneId, one language and version as query values.
				string requestUrl = relatedUrl + sceneId + "&lang_id=" + lang + "&version=" + version;
				wwwRelatedData = k.downloadManager.CreateDownload(requestUrl);
				yield return StartCoroutine(wwwRelatedData.WaitForDownload());
				if (string.IsNullOrEmpty(wwwRelatedData.error) && !kUtils.StringEmpty(wwwRelatedData.text))
				{
					string jsonPath = Application.dataPath + "/Resources/RelatedPictures/relatedJson_" + lang + ".txt";
					if (!System.IO.File.Exists(jsonPath))
					{
						byte[] _bytes = new byte[0];
						System.IO.File.WriteAllBytes(jsonPath, _bytes);
					}
					if (System.IO.File.Exists(jsonPath))
					{
						byte[] bytes = System.Text.Encoding.UTF8.GetBytes(wwwRelatedData.text);
						System.IO.File.WriteAllBytes(jsonPath, bytes);
					}
					// Only the first language that answers is parsed into relateds; responses for
					// later languages are still saved to disk.
					if (!parsed)
					{
						ParseRelatedData(wwwRelatedData.text);
						parsed = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Expects a top-level "3D" object whose keys are scene ids and whose values hold a category,
	/// e.g. {"3D":{"a1":{"category":"c"}}} yields RelatedScene("a1","c"). Entries are appended to
	/// relateds without clearing it first. Any exception silently ends parsing, and the entries
	/// added before it are kept.
	/// </summary>
	public virtual void ParseRelatedData(string _relatedText)
	{
		try
		{
			var relatedData = JsonMapper.ToObject(kJson.CleanJsonDataString(_relatedText));
			var enumerator = UnityRuntimeServices.GetEnumerator(relatedData["3D"]);
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, JsonData> node = (KeyValuePair<string, JsonData>)enumerator.Current;
				string id = node.Key;
				UnityRuntimeServices.Update(enumerator, node);
				string category = kJson.JsonToString(node.Value["category"]);
				UnityRuntimeServices.Update(enumerator, node);
				relateds = (RelatedScene[])RuntimeServices.AddArrays(typeof(RelatedScene), relateds, new RelatedScene[]{new RelatedScene(id, category)});
			}
		}
		catch
		{
			// ignored
		}
	}
	
	public virtual IEnumerator LoadImages(string _image)
	{
		int go = 0;
		while (go < relateds.Length)
		{
			DownloadStruct externalImage = null;
			string category = relateds[go].category;
			string id = relateds[go].sceneId;
			// The final address is baseUrl, then the relatedImgAddress setting, then category/id
			// and the size suffix; with a setting of "/img", category "c", id "a1" and wideImage,
			// the result is baseUrl + "/img/c/a1/960.jpg".
			string imageUrl = category + "/" + id + _image;
			UnityEngine.Debug.Log(imageUrl);
			imageUrl = kJson.JsonToString(kData.service["settings"]["relatedImgAddress"]) + "/" + imageUrl;
			imageUrl = baseUrl + imageUrl;
			// The file name depends only on id, so once any image size is stored for a scene it is
			// never downloaded again; a failed download writes nothing and is retried on the next
			// run.
			string imagePath = Application.dataPath + "/Resources/RelatedPictures/" + id + ".jpg";
			if (!System.IO.File.Exists(imagePath))
			{
				externalImage = k.downloadManager.CreateDownload(imageUrl);
				yield return StartCoroutine(externalImage.WaitForDownload());
				if (string.IsNullOrEmpty(externalImage.error))
				{
					Texture2D newTexture = externalImage.GetTexture();
					// The image is re-encoded as JPEG at quality 85 rather than saved in the form
					// it was received.
					byte[] bytes = newTexture.EncodeToJPG(85);
					System.IO.File.WriteAllBytes(imagePath, bytes);
				}
			}
			go++;
		}
	}
	
	public virtual void Start()
	{
		StartCoroutine_Auto(CallGetRelated());
	}
	
	public virtual IEnumerator CallGetRelated()
	{
		yield return StartCoroutine_Auto(GetRelateds());
		yield return StartCoroutine_Auto(LoadImages(wideImage));
	}
}
