// CS_Menu.js
// Context menus (CS_Menu, ContextMenu, the menus of the date and time text boxes and of the
// calendar). The server lists every click item in three arrays: gPBC_TglCId (the element that
// opens the menu; '' is the whole window), gPBC_PUCId (the menu) and gPBC_PUBT (the mouse button:
// "left", "right" or "both"). Needs PDP_Globals.js.

// Attaches each menu to the elements and mouse buttons of its click list.
function PM_Initialize()
{
  if (typeof gPBC_TglCId == 'undefined' || typeof gPBC_PUCId == 'undefined')
    return;
  for (var i = 0; i < gPBC_TglCId.length; i++)
  {
    var vId = String(gPBC_TglCId[i]);
    var vTarget = vId == '' ? document : PDP_GetById(vId);
    var vMenu = PDP_GetById(String(gPBC_PUCId[i]));
    if (vTarget == null || vMenu == null)
      continue;
    var vButton = typeof gPBC_PUBT == 'undefined' ? 'right' : String(gPBC_PUBT[i]).toLowerCase();
    if (vButton == 'right' || vButton == 'both')
      PDP_AttachEvent(vTarget, 'contextmenu', PM_MakeHandler(vMenu, vTarget));
    if (vButton == 'left' || vButton == 'both')
      PDP_AttachEvent(vTarget, 'click', PM_MakeHandler(vMenu, vTarget));
  }
}

// A mouse handler that opens pMenu at the mouse and keeps the browser's own menu from showing.
function PM_MakeHandler(pMenu, pTarget)
{
  return function (pEvent)
  {
    pEvent = pEvent || window.event;
    var vClicked = pEvent.target || pEvent.srcElement;
    // A click in the menu itself (on a row, say) belongs to the menu, and a window-wide menu
    // leaves clicks inside popups to them.
    if (PDP_IsInside(vClicked, pMenu) || (pTarget == document && PM_InPopup(vClicked)))
      return true;
    PM_ShowMenu(pMenu, pEvent, pTarget == document ? null : pTarget);
    return PDP_CancelEvent(pEvent);
  };
}

// Shows the menu at the mouse position of the event.
function PM_ShowMenu(pMenu, pEvent, pOpener)
{
  var vLeft = pEvent.pageX, vTop = pEvent.pageY;
  if (vLeft == null)
  {
    var vRoot = document.documentElement || document.body;
    vLeft = pEvent.clientX + (vRoot.scrollLeft || document.body.scrollLeft || 0);
    vTop = pEvent.clientY + (vRoot.scrollTop || document.body.scrollTop || 0);
  }
  PDP_OpenMenuAt(pMenu, vLeft, vTop, pOpener);
}

// Whether the element lies in a popup panel (IsPopup="true").
function PM_InPopup(pElement)
{
  for (; pElement != null && pElement.getAttribute; pElement = pElement.parentNode)
    if (pElement.getAttribute('IsPopup') == 'true')
      return true;
  return false;
}
