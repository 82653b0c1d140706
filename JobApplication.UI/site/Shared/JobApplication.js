// The functions that the pages' generated markup calls: the pop-up that shows a long text or an
// image near the mouse, and a Save link that cannot be sent twice.

var gPersist = false;            // set when the user clicks the text: the pop-up then stays open
var gMouseX = 0, gMouseY = 0;
var gRolloverTimer = null;

function SaveMousePosition(e) {
    gMouseX = e.pageX;
    gMouseY = e.pageY;
}

// Runs the given script (which fetches the text and shows it) after the mouse has rested a while.
function delayRolloverPopup(script, delay) {
    clearTimeout(gRolloverTimer);
    gPersist = false;
    gRolloverTimer = setTimeout(script, delay);
}

// The answer of PageMethods.GetRecordFieldValue: [title, html, persist, width, height, scroll].
function PopupDisplayWindowCallBackWith20(result) {
    detailRolloverPopup(result[0], result[1], result[2], result[3], result[4], result[5]);
}

function detailRolloverPopup(title, html, persist, width, height, scroll) {
    var box = document.getElementById("detailRolloverPopup");
    if (!box) {
        box = document.createElement("div");
        box.id = "detailRolloverPopup";
        box.style.position = "absolute";
        box.style.background = "#ffffe0";
        box.style.border = "1px solid #808080";
        box.style.padding = "4px";
        document.body.appendChild(box);
    }
    box.innerHTML = "<b></b> <a href='#' onclick='gPersist=false; detailRolloverPopupClose(); return false;'>[x]</a><div></div>";
    box.firstChild.appendChild(document.createTextNode(title));
    box.lastChild.innerHTML = html;
    box.style.width = width + "px";
    box.style.maxHeight = height + "px";
    box.style.overflow = scroll ? "auto" : "hidden";
    box.style.left = (gMouseX + 10) + "px";
    box.style.top = (gMouseY + 10) + "px";
    box.style.display = "block";
    gPersist = gPersist || persist;
}

function detailRolloverPopupClose() {
    clearTimeout(gRolloverTimer);
    var box = document.getElementById("detailRolloverPopup");
    if (box && !gPersist) box.style.display = "none";
}

// The onclick of a Save link or button: the first click goes through and shows the message, later
// clicks do nothing.
function SubmitHRefOnce(control, message) {
    if (control.submitted) {
        if (window.event) window.event.preventDefault();
        return false;
    }
    control.submitted = true;
    if (control.tagName == "A") control.appendChild(document.createTextNode(" " + message));
    else control.title = message;
    return true;
}
