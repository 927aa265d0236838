/*
 * Builds one row for a test, with one option item instantiated under the root for each code and
 * the first code preselected. Each option reports clicks to OptionSelected, which clears all
 * highlights and stores the chosen code for GetSelectedCode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ABTestSelectionCell : MonoBehaviour
{
	[SerializeField]
	private GameObject m_prefabOption;

	[SerializeField]
	private Text m_testName;

	[SerializeField]
	private Transform m_optionItemRoot;

	private string m_selectedCode;
	private string m_abTest;
	private List<ABTestOptionItem> m_optionItems = new List<ABTestOptionItem>();

	public void Initialise(string abTest, string[] codes)
	{
		m_abTest = abTest;
		m_testName.text = abTest;
		foreach (string code in codes)
		{
			GameObject optionGO = Instantiate(m_prefabOption);
			ABTestOptionItem option = optionGO.GetComponent<ABTestOptionItem>();
			option.transform.SetParent(m_optionItemRoot, false);
			option.Initialise(code, OptionSelected);
			m_optionItems.Add(option);

			// Only the first code reaches this branch, because the field is still null then; with
			// no codes the selection stays null.
			if (m_selectedCode == null)
			{
				m_selectedCode = code;
				option.Select();
			}
		}
	}

	private void OptionSelected(string selectedCode)
	{
		foreach (var item in m_optionItems)
		{
			item.Deselect();
		}
		m_selectedCode = selectedCode;
	}

	public string GetABTest()
	{
		return m_abTest;
	}

	public string GetSelectedCode()
	{
		return m_selectedCode;
	}
}
