/*
 * Keeps a growing pool of TextMesh lines cloned from a prototype, each placed _offset times its
 * index away from the prototype. Init must run first: it seeds the pool with the prototype plus
 * _startTexts clones and records the prototype's material colour. AddText fills the first line
 * whose text is empty and creates a new line when none is free, and ClearText blanks every line
 * and restores the recorded colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextDescription : MonoBehaviour {

    public TextMesh _pTextMesh;
    public Vector3 _offset;

    public int _maxChars = 10;
    public int _startTexts = 5;

    private List<TextMesh> _texts;

    private Color _initColor;

    public void Init() {
        // The null check makes repeated Init calls harmless, because the pool is built only once.
        if (_texts == null) {
            _texts = new List<TextMesh>();

            _texts.Add(_pTextMesh);

            _initColor = _pTextMesh.renderer.material.color;

            for (int i = 0; i < _startTexts; i++) {
                CreateTextMesh();
            }
        }
    }


    public void AddText(string text) {
        TextMesh temp = GetEmptyTextMesh();

        temp.text = text;
    }

    public void AddText(string text, Color color) {
        TextMesh temp = GetEmptyTextMesh();
        temp.renderer.material.color = color;
        temp.text = text;
    }

    public void ClearText() {
        for (int i = 0; i < _texts.Count; i++) {
            _texts[i].renderer.material.color = _initColor;
            _texts[i].text = string.Empty;
        }
    }

    private TextMesh GetEmptyTextMesh() {
        int i = 0;

        // A line counts as free only when its text is exactly empty; with three full lines, i
        // reaches 3 and a fourth line is created, which then sits at index 3.
        while (i < _texts.Count && _texts[i].text != string.Empty) {
            i++;
        }
        if (i == _texts.Count) {
            CreateTextMesh();
        }

        return _texts[i];
    }

    private void CreateTextMesh() {
        // Clone n sits at the prototype position plus _offset times n, where n is the pool count
        // before adding, so lines stack evenly.
        TextMesh temp =
            Instantiate(_pTextMesh, _pTextMesh.transform.position + _offset * _texts.Count, Quaternion.identity) as
            TextMesh;

        temp.transform.parent = _pTextMesh.transform.parent;
        temp.transform.localScale = _pTextMesh.transform.localScale;

        _texts.Add(temp);
    }

}
