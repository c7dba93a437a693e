// Client side of the pages' commands.
function wxShowTab(paneId, tab) {
    var pane = document.getElementById(paneId);
    if (pane && pane.wxShow) pane.wxShow(tab);
}
