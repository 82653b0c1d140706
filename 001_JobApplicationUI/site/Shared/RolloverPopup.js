// The pop-up of a shortened text: a row's link calls SaveMousePosition and delayRolloverPopup when
// the mouse comes over it, and detailRolloverPopupClose when it leaves (unless a click set gPersist);
// the page method's answer (title, html, persist, width, height, scroll) opens the pop-up by the mouse.
var gPersist = false;
var gRolloverX = 0, gRolloverY = 0, gRolloverTimer = null;

function SaveMousePosition(e) {
  gRolloverX = e.pageX;
  gRolloverY = e.pageY;
}

function delayRolloverPopup(code, delay) {
  gPersist = false;
  clearTimeout(gRolloverTimer);
  gRolloverTimer = setTimeout(code, delay);
}

function detailRolloverPopupClose() {
  clearTimeout(gRolloverTimer);
  if (gPersist) return;
  var popup = document.getElementById('detailRolloverPopup');
  if (popup) popup.parentNode.removeChild(popup);
}

function detailRolloverPopup(title, html, persist, width, height, scroll) {
  gPersist = gPersist || persist;
  var popup = document.getElementById('detailRolloverPopup');
  if (popup) popup.parentNode.removeChild(popup);
  popup = document.createElement('div');
  popup.id = 'detailRolloverPopup';
  popup.style.cssText = 'position:absolute; background:#fff; border:1px solid #888; padding:4px; left:' + (gRolloverX + 20) + 'px; top:' + (gRolloverY + 20) + 'px; width:' + width + 'px; max-height:' + height + 'px; overflow:' + (scroll ? 'auto' : 'hidden');
  popup.innerHTML = '<b>' + title + '</b><div>' + html + '</div>';
  // A click closes a pop-up that a click kept open.
  popup.onclick = function () { gPersist = false; detailRolloverPopupClose(); };
  document.body.appendChild(popup);
}

function PopupDisplayWindowCallBackWith20(result) {
  detailRolloverPopup(result[0], result[1], result[2], result[3], result[4], result[5]);
}
