// Client side of the pages' commands.
function wxShowTab(paneId, tab) {
    var pane = document.getElementById(paneId);
    if (pane && pane.wxShow) pane.wxShow(tab);
}
// The element of a control: its id, or the id that ends with "_" + the control's id.
function wxFind(id) {
    var e = document.getElementById(id);
    if (e) return e;
    var all = document.querySelectorAll('[id$="_' + id + '"]');
    return all.length ? all[0] : null;
}
function wxSetAttribute(id, attribute, on) {
    var e = wxFind(id);
    if (!e) return;
    if (on) e.setAttribute(attribute, attribute); else e.removeAttribute(attribute);
}
function wxSetValue(id, value) {
    var e = wxFind(id);
    if (!e) return;
    if ('value' in e && e.tagName != 'SPAN') e.value = value; else e.innerHTML = value;
}
function wxFocus(id) {
    var e = wxFind(id);
    if (e && e.focus) e.focus();
}
function wxSetTitle(id, title) {
    var e = wxFind(id);
    var h = e ? e.querySelector('h3') : null;
    if (h) h.firstChild.nodeValue = title;
}
function wxCollapse(id, collapse) {
    var e = wxFind(id);
    if (e) e.style.display = collapse ? 'none' : '';
}
function wxSetValidationMsg(id, message) {
    var e = wxFind(id);
    if (!e) return;
    var m = document.getElementById(e.id + '_msg');
    if (!m) {
        m = document.createElement('span');
        m.id = e.id + '_msg';
        m.className = 'wx-validation';
        e.parentNode.insertBefore(m, e.nextSibling);
    }
    m.innerHTML = '';
    m.appendChild(document.createTextNode(message));
}
