// PDP_Globals.js
// The popup framework and the helpers that every ObviVia client script uses. Every control that
// writes script registers this file first.

// Set to true before an onpopup script runs; the script sets it to false to cancel the popup.
var vResult = true;
// The form name that the server writes for Netscape 4. Keep a value already assigned.
if (typeof gPDP_FormName == 'undefined')
  gPDP_FormName = '';

// The open popups, the topmost last. Each entry is {fPanel, fToggle}.
var gPDP_PopupStack = new Array();
var gPDP_IsIE = (navigator.userAgent.indexOf('MSIE') >= 0 && !window.opera);

//---------------------------------------------------------------- elements and attributes

// Finds an element by its id, by the ClientID of a UniqueID, or by its name.
function PDP_GetById(pId)
{
  if (pId == null || pId === '')
    return null;
  pId = String(pId);
  var vElement = null;
  if (document.getElementById)
  {
    vElement = document.getElementById(pId);
    if (vElement == null)
      vElement = document.getElementById(PDP_ToClientId(pId));
  }
  if (vElement == null && document.all)
    vElement = document.all[pId];
  if (vElement == null && document.getElementsByName)
  {
    var vNamed = document.getElementsByName(pId);
    if (vNamed.length > 0)
      vElement = vNamed[0];
  }
  if (vElement == null && gPDP_FormName != '' && document.forms[gPDP_FormName])
    vElement = document.forms[gPDP_FormName].elements[pId];
  return vElement;
}

// A UniqueID holds ':' or '$' where the ClientID has '_'.
function PDP_ToClientId(pId)
{
  return String(pId).replace(/[:$]/g, '_');
}

// Reads a value that the server stored as an attribute, as an attribute without underscores
// (Safari) or as the window variable <ClientID>_<Name>. Returns null when there is none.
function PDP_GetAttr(pElement, pName)
{
  if (pElement == null)
    return null;
  var vValue = pElement.getAttribute ? pElement.getAttribute(pName) : null;
  if (vValue == null && pElement.getAttribute)
    vValue = pElement.getAttribute(pName.replace(/_/g, ''));
  if (vValue == null && pElement.id)
  {
    var vVar = window[PDP_ToClientId(pElement.id) + '_' + pName];
    if (typeof vVar != 'undefined')
      vValue = vVar;
  }
  return vValue == null ? null : String(vValue);
}

// Reads a value like PDP_GetAttr, giving pDefault when there is none.
function PDP_Attr(pElement, pName, pDefault)
{
  var vValue = PDP_GetAttr(pElement, pName);
  return vValue == null ? (pDefault == null ? '' : pDefault) : vValue;
}

// Stores client state where the server put it: the attribute, the attribute without
// underscores or the window variable.
function PDP_SetAttr(pElement, pName, pValue)
{
  var vShort = pName.replace(/_/g, '');
  if (pElement.getAttribute(pName) == null && pElement.getAttribute(vShort) != null)
    pElement.setAttribute(vShort, String(pValue));
  else if (pElement.getAttribute(pName) == null && pElement.id
    && typeof window[PDP_ToClientId(pElement.id) + '_' + pName] != 'undefined')
    window[PDP_ToClientId(pElement.id) + '_' + pName] = String(pValue);
  else
    pElement.setAttribute(pName, String(pValue));
}

// Runs script text that the server stored in an attribute, such as "javascript: f();".
function PDP_EvalScript(pScript)
{
  if (pScript == null || pScript === '' || pScript === false)
    return;
  if (window.execScript)
    window.execScript(String(pScript));
  else
    window.eval(String(pScript));
}

function PDP_AttachEvent(pElement, pEvent, pHandler)
{
  if (pElement.addEventListener)
    pElement.addEventListener(pEvent, pHandler, false);
  else if (pElement.attachEvent)
    pElement.attachEvent('on' + pEvent, pHandler);
}

// Stops the browser's default action and the bubbling of an event.
function PDP_CancelEvent(pEvent)
{
  if (pEvent.preventDefault)
    pEvent.preventDefault();
  pEvent.returnValue = false;
  if (pEvent.stopPropagation)
    pEvent.stopPropagation();
  pEvent.cancelBubble = true;
  return false;
}

function PDP_IsInside(pElement, pContainer)
{
  while (pElement != null)
  {
    if (pElement == pContainer)
      return true;
    pElement = pElement.parentNode;
  }
  return false;
}

//---------------------------------------------------------------- command keys

// Parses a CmdKeys string such as "{T|10}{#38|2}{NC|10}{#116S|5}" into entries
// {fChar, fKeyCode, fCtrlB, fShiftB, fId}: fChar for a typed character, fKeyCode for a named key;
// a trailing C is CTRL and a trailing S (after any C) is SHIFT.
function PDP_ParseCmdKeys(pCmdKeys)
{
  var vEntries = new Array();
  var vText = pCmdKeys == null ? '' : String(pCmdKeys);
  var vPos = 0;
  while ((vPos = vText.indexOf('{', vPos)) >= 0)
  {
    var vBar = vText.indexOf('|', vPos + 2);
    var vEnd = vText.indexOf('}', vBar);
    if (vBar < 0 || vEnd < 0)
      break;
    var vKey = vText.substring(vPos + 1, vBar);
    var vEntry = {fChar: '', fKeyCode: 0, fCtrlB: false, fShiftB: false, fId: parseInt(vText.substring(vBar + 1, vEnd), 10)};
    if (vKey.length > 1 && vKey.charAt(vKey.length - 1) == 'S')
    {
      vEntry.fShiftB = true;
      vKey = vKey.substring(0, vKey.length - 1);
    }
    if (vKey.length > 1 && vKey.charAt(vKey.length - 1) == 'C')
    {
      vEntry.fCtrlB = true;
      vKey = vKey.substring(0, vKey.length - 1);
    }
    if (vKey.length > 1 && vKey.charAt(0) == '#')
      vEntry.fKeyCode = parseInt(vKey.substring(1), 10);
    else
      vEntry.fChar = vKey.toUpperCase();
    vEntries[vEntries.length] = vEntry;
    vPos = vEnd + 1;
  }
  return vEntries;
}

// The command id of a keydown event: named keys, and characters typed with CTRL. 0 for none.
// An entry with SHIFT matches only while SHIFT is held.
function PDP_MatchKeyDown(pCmdKeys, pEvent)
{
  var vEntries = PDP_ParseCmdKeys(pCmdKeys);
  var vCtrlB = pEvent.ctrlKey ? true : false;
  for (var i = 0; i < vEntries.length; i++)
  {
    var vEntry = vEntries[i];
    if (vEntry.fCtrlB != vCtrlB || (vEntry.fShiftB && !pEvent.shiftKey))
      continue;
    if (vEntry.fKeyCode != 0 && vEntry.fKeyCode == pEvent.keyCode)
      return vEntry.fId;
    if (vEntry.fCtrlB && vEntry.fChar != '' && vEntry.fChar.charCodeAt(0) == pEvent.keyCode)
      return vEntry.fId;
  }
  return 0;
}

// The command id of a keypress event: characters typed without CTRL. 0 for none.
function PDP_MatchKeyPress(pCmdKeys, pEvent)
{
  if (pEvent.ctrlKey)
    return 0;
  var vChar = PDP_EventChar(pEvent).toUpperCase();
  var vEntries = PDP_ParseCmdKeys(pCmdKeys);
  for (var i = 0; i < vEntries.length; i++)
  {
    if (!vEntries[i].fCtrlB && (!vEntries[i].fShiftB || pEvent.shiftKey) && vEntries[i].fChar != '' && vEntries[i].fChar == vChar)
      return vEntries[i].fId;
  }
  return 0;
}

// The character of a keypress event, or '' for a key that types none.
function PDP_EventChar(pEvent)
{
  if (pEvent.key != null && pEvent.key.length == 1)
    return pEvent.key;
  var vCode = pEvent.charCode != null ? pEvent.charCode : pEvent.keyCode;
  if (vCode == null || vCode < 32)
    return '';
  return String.fromCharCode(vCode);
}

//---------------------------------------------------------------- dates

// Calls pWrite(letter, count) for each run of one letter in a .NET pattern, and pWrite('', text)
// for literal text (quoted text included). Returns what the calls return, joined.
function PDP_FormatPattern(pPattern, pWrite)
{
  var vText = '';
  var vPattern = String(pPattern);
  var i = 0;
  while (i < vPattern.length)
  {
    var vChar = vPattern.charAt(i);
    var vCount = 1;
    while (i + vCount < vPattern.length && vPattern.charAt(i + vCount) == vChar)
      vCount++;
    if (vChar == '\'' || vChar == '"')
    {
      var vClose = vPattern.indexOf(vChar, i + 1);
      if (vClose < 0)
        vClose = vPattern.length;
      vText += pWrite('', vPattern.substring(i + 1, vClose));
      i = vClose + 1;
      continue;
    }
    var vPart = pWrite(vChar, vCount);
    vText += vPart == null ? vPattern.substr(i, vCount) : vPart;
    i += vCount;
  }
  return vText;
}

// Formats a date with a .NET pattern: d dd M MM MMM MMMM yy yyyy ww (weekday name), and text in
// quotes. With pAbbrevB the month and weekday names are the abbreviated ones.
function PDP_FormatDate(pDate, pPattern, pAbbrevB)
{
  var vMonths = pAbbrevB ? PDP_Names('PDP_AbbrevMonths') : PDP_Names('PDP_Months');
  var vDays = pAbbrevB ? PDP_Names('PDP_AbbrevDaysOfWeek') : PDP_Names('PDP_DaysOfWeek');
  return PDP_FormatPattern(pPattern, function (pLetter, pCount)
  {
    if (pLetter == '')
      return pCount;
    if (pLetter == 'd')
      return pCount >= 3 ? vDays[pDate.getDay()] : PDP_Pad(pDate.getDate(), pCount);
    if (pLetter == 'w')
      return vDays[pDate.getDay()];
    if (pLetter == 'M')
      return pCount >= 3 ? vMonths[pDate.getMonth()] : PDP_Pad(pDate.getMonth() + 1, pCount);
    if (pLetter == 'y')
      return pCount <= 2 ? PDP_Pad(pDate.getFullYear() % 100, pCount) : PDP_Pad(pDate.getFullYear(), 4);
    return null;
  });
}

// The server's month or weekday names, or English ones when the page declares none.
function PDP_Names(pName)
{
  if (typeof window[pName] != 'undefined')
    return window[pName];
  if (pName.indexOf('Month') >= 0)
    return (pName.indexOf('Abbrev') >= 0 ? 'Jan Feb Mar Apr May Jun Jul Aug Sep Oct Nov Dec'
      : 'January February March April May June July August September October November December').split(' ');
  return (pName.indexOf('Abbrev') >= 0 ? 'Sun Mon Tue Wed Thu Fri Sat'
    : 'Sunday Monday Tuesday Wednesday Thursday Friday Saturday').split(' ');
}

function PDP_Pad(pNumber, pLength)
{
  var vText = String(pNumber);
  while (vText.length < pLength)
    vText = '0' + vText;
  return vText;
}

// The server's today (the attributes Today_*), or the client's when there is none.
function PDP_Today(pElement)
{
  var vToday = PDP_GetAttrDate(pElement, 'Today');
  if (vToday == null)
  {
    vToday = new Date();
    vToday = new Date(vToday.getFullYear(), vToday.getMonth(), vToday.getDate());
  }
  return vToday;
}

// A date from the attributes <pPrefix>_Year, _Month (0-11) and _Day, or null when they are unset.
function PDP_GetAttrDate(pElement, pPrefix)
{
  var vYear = PDP_GetAttr(pElement, pPrefix + '_Year');
  if (vYear == null || vYear === '')
    return null;
  return new Date(parseInt(vYear, 10), parseInt(PDP_Attr(pElement, pPrefix + '_Month', '0'), 10),
    parseInt(PDP_Attr(pElement, pPrefix + '_Day', '1'), 10));
}

//---------------------------------------------------------------- popups

function PDP_PageLeft(pElement)
{
  var vLeft = 0;
  for (; pElement != null; pElement = pElement.offsetParent)
    vLeft += pElement.offsetLeft || 0;
  return vLeft;
}

function PDP_PageTop(pElement)
{
  var vTop = 0;
  for (; pElement != null; pElement = pElement.offsetParent)
    vTop += pElement.offsetTop || 0;
  return vTop;
}

// Places an absolutely positioned panel at a point of the page.
function PDP_PlaceAt(pPanel, pLeft, pTop)
{
  var vParent = pPanel.offsetParent;
  if (vParent != null && vParent != document.body && vParent != document.documentElement)
  {
    pLeft -= PDP_PageLeft(vParent);
    pTop -= PDP_PageTop(vParent);
  }
  pPanel.style.left = Math.round(pLeft) + 'px';
  pPanel.style.top = Math.round(pTop) + 'px';
}

// Places a panel against its toggle, as the toggle's HPos, VPos, HPosOf and VPosOf say.
function PDP_PositionPanel(pPanel, pToggle)
{
  if (pToggle == null)
    return;
  var vLeft = PDP_PageLeft(pToggle), vTop = PDP_PageTop(pToggle);
  var vWidth = pToggle.offsetWidth || 0, vHeight = pToggle.offsetHeight || 0;
  var vPanelWidth = pPanel.offsetWidth || 0, vPanelHeight = pPanel.offsetHeight || 0;
  var vHPos = PDP_Attr(pToggle, 'HPos', 'rightsidesalign').toLowerCase();
  var vVPos = PDP_Attr(pToggle, 'VPos', 'popupbelow').toLowerCase();
  if (vHPos == 'leftsidesalign')
    vLeft = vLeft;
  else if (vHPos == 'center')
    vLeft += (vWidth - vPanelWidth) / 2;
  else if (vHPos == 'popuptoright')
    vLeft += vWidth;
  else
    vLeft += vWidth - vPanelWidth;
  if (vVPos == 'center')
    vTop += (vHeight - vPanelHeight) / 2;
  else if (vVPos == 'popupabove')
    vTop -= vPanelHeight;
  else if (vVPos != 'topsidesalign')
    vTop += vHeight;
  vLeft += parseInt(PDP_Attr(pToggle, 'HPosOf', '0'), 10) || 0;
  vTop += parseInt(PDP_Attr(pToggle, 'VPosOf', '0'), 10) || 0;
  PDP_PlaceAt(pPanel, Math.max(vLeft, 0), Math.max(vTop, 0));
}

// The position of a panel on the popup stack, or -1.
function PDP_StackIndex(pPanel)
{
  for (var i = 0; i < gPDP_PopupStack.length; i++)
    if (gPDP_PopupStack[i].fPanel == pPanel)
      return i;
  return -1;
}

// Shows a panel that is already placed and puts it on top of the popup stack.
function PDP_ShowPopup(pPanel, pToggle)
{
  pPanel.style.visibility = 'visible';
  if (gPDP_IsIE && !pPanel.fShim && document.createElement)
  {
    // IE shows windowed controls through a popup; an iframe under the panel hides them.
    var vShim = document.createElement('iframe');
    vShim.src = 'javascript:false;';
    vShim.frameBorder = '0';
    vShim.style.position = 'absolute';
    vShim.style.filter = 'alpha(opacity=0)';
    pPanel.parentNode.insertBefore(vShim, pPanel);
    pPanel.fShim = vShim;
  }
  if (pPanel.fShim)
  {
    var vShimStyle = pPanel.fShim.style;
    vShimStyle.left = pPanel.style.left;
    vShimStyle.top = pPanel.style.top;
    vShimStyle.width = pPanel.offsetWidth + 'px';
    vShimStyle.height = pPanel.offsetHeight + 'px';
    vShimStyle.zIndex = (parseInt(pPanel.style.zIndex, 10) || 30000) - 1;
    vShimStyle.display = 'block';
  }
  gPDP_PopupStack[gPDP_PopupStack.length] = {fPanel: pPanel, fToggle: pToggle};
}

// Closes the popups above position pIndex of the stack, and the one at it.
function PDP_CloseFrom(pIndex)
{
  while (gPDP_PopupStack.length > pIndex && gPDP_PopupStack.length > 0)
    PDP_ClosePopup();
}

// Closes the open popups that hold neither pElement nor its toggle.
function PDP_CloseUnrelated(pElement)
{
  while (gPDP_PopupStack.length > 0)
  {
    var vTop = gPDP_PopupStack[gPDP_PopupStack.length - 1];
    if (pElement != null && (PDP_IsInside(pElement, vTop.fPanel) || (vTop.fToggle != null && PDP_IsInside(pElement, vTop.fToggle))))
      return;
    PDP_ClosePopup();
  }
}

// Opens the panel against the toggle (never closes it). pOnPopupScript replaces the panel's
// onpopup script when it is a string.
function PDP_OpenPopup(pToggleId, pPanelId, pOnPopupScript)
{
  var vToggle = PDP_GetById(pToggleId);
  var vPanel = PDP_GetById(pPanelId);
  if (vPanel == null || (vToggle != null && vToggle.disabled) || PDP_StackIndex(vPanel) >= 0)
    return;
  PDP_CloseUnrelated(vToggle);
  vResult = true;
  PDP_EvalScript(typeof pOnPopupScript == 'string' ? pOnPopupScript : vPanel.getAttribute('onpopup'));
  if (!vResult)
    return;
  PDP_PositionPanel(vPanel, vToggle);
  PDP_ShowPopup(vPanel, vToggle);
}

// Opens the panel, or closes it (and the popups above it) when it is open.
function PDP_TogglePopup(pToggleId, pPanelId, pOnPopupScript)
{
  var vToggle = PDP_GetById(pToggleId);
  var vPanel = PDP_GetById(pPanelId);
  if (vPanel == null || (vToggle != null && vToggle.disabled))
    return;
  var vIndex = PDP_StackIndex(vPanel);
  if (vIndex >= 0)
    PDP_CloseFrom(vIndex);
  else
    PDP_OpenPopup(pToggleId, pPanelId, pOnPopupScript);
}

// Closes the topmost open popup and runs its onpopdown script.
function PDP_ClosePopup()
{
  if (gPDP_PopupStack.length == 0)
    return;
  var vPanel = gPDP_PopupStack[gPDP_PopupStack.length - 1].fPanel;
  gPDP_PopupStack.length = gPDP_PopupStack.length - 1;
  vPanel.style.visibility = 'hidden';
  if (vPanel.fShim)
    vPanel.fShim.style.display = 'none';
  // A control may keep a function to run when its popup closes (the picker's Cancel).
  if (vPanel.fOnClose)
    vPanel.fOnClose();
  PDP_EvalScript(vPanel.getAttribute('onpopdown'));
}

// The topmost open panel, or null.
function PDP_TopPopup()
{
  return gPDP_PopupStack.length > 0 ? gPDP_PopupStack[gPDP_PopupStack.length - 1].fPanel : null;
}

// Opens a menu at a point of the page, above the popups it was opened from.
function PDP_OpenMenuAt(pMenu, pLeft, pTop, pOpener)
{
  if (pMenu == null)
    return;
  var vIndex = PDP_StackIndex(pMenu);
  if (vIndex >= 0)
    PDP_CloseFrom(vIndex);
  PDP_CloseUnrelated(pOpener);
  if (!pMenu.style.zIndex || pMenu.style.zIndex == '0')
    pMenu.style.zIndex = 30001;
  PDP_PlaceAt(pMenu, pLeft, pTop);
  PDP_ShowPopup(pMenu, pOpener);
}

// Opens the context menu <id>_CM below the element pId (the help commands). Nothing happens
// when the page has no such menu.
function PDP_OpenContextMenu(pId)
{
  var vElement = PDP_GetById(pId);
  var vMenu = PDP_GetById(PDP_ToClientId(vElement ? vElement.id : pId) + '_CM');
  if (vElement == null || vMenu == null)
    return;
  PDP_OpenMenuAt(vMenu, PDP_PageLeft(vElement), PDP_PageTop(vElement) + (vElement.offsetHeight || 0), vElement);
}

// A click outside the open popups closes them. A click on a popup's own toggle leaves it to the
// toggle.
function PDP_OnDocumentMouseDown(pEvent)
{
  pEvent = pEvent || window.event;
  var vTarget = pEvent.target || pEvent.srcElement;
  for (var i = gPDP_PopupStack.length - 1; i >= 0; i--)
  {
    var vEntry = gPDP_PopupStack[i];
    if (PDP_IsInside(vTarget, vEntry.fPanel) || (vEntry.fToggle != null && vEntry.fToggle != document && PDP_IsInside(vTarget, vEntry.fToggle)))
    {
      PDP_CloseFrom(i + 1);
      return;
    }
  }
  PDP_CloseFrom(0);
}
PDP_AttachEvent(document, 'mousedown', PDP_OnDocumentMouseDown);

// Suppresses the focus rectangle of an element.
function PDP_HideFocus(pElementId, pFlag)
{
  var vElement = PDP_GetById(pElementId);
  if (vElement == null)
    return;
  vElement.hideFocus = pFlag;
  if (vElement.style)
    vElement.style.outline = pFlag ? 'none' : '';
}

// Moves a popup to the document's body, so that its absolute position is relative to the page.
function PDP_RelocatePopup(pElement)
{
  if (pElement != null && document.body != null && pElement.parentNode != document.body)
    document.body.appendChild(pElement);
}

// The pressed or normal look of a button: its class, and the image of pImageClientId when a url
// is given.
function ButtonEffect(pElement, pCssClass, pImageClientId, pImageUrl)
{
  pElement.className = pCssClass;
  if (pImageClientId && pImageUrl)
  {
    var vImage = PDP_GetById(pImageClientId);
    if (vImage != null)
      vImage.src = pImageUrl;
  }
}

//---------------------------------------------------------------- text boxes

// The error look of a date or time box: ErrFC/ErrBC for an error (alerted when ErrAOC, refocused
// when FOErr), OrigFC/OrigBC again when pMessage is null.
function PDP_ShowError(pBox, pMessage)
{
  if (pMessage == null)
  {
    pBox.style.color = PDP_Attr(pBox, 'OrigFC');
    pBox.style.backgroundColor = PDP_Attr(pBox, 'OrigBC');
    return;
  }
  if (PDP_Attr(pBox, 'ErrFC') != '')
    pBox.style.color = PDP_Attr(pBox, 'ErrFC');
  if (PDP_Attr(pBox, 'ErrBC') != '')
    pBox.style.backgroundColor = PDP_Attr(pBox, 'ErrBC');
  if (PDP_Attr(pBox, 'ErrAOC') == 'true' && pMessage != '')
    alert(pMessage);
  if (PDP_Attr(pBox, 'FOErr') == 'true')
    setTimeout(function () { try { pBox.focus(); pBox.select(); } catch (e) {} }, 0);
}

// Whether a box takes commands: it is neither disabled nor read-only.
function PDP_Editable(pBox)
{
  return pBox != null && !pBox.disabled && !pBox.readOnly;
}

// A key in a date or time box. A command key of CmdKeys runs pRun(box, command) and goes no
// further; on keypress (pKeyPressB) a typed character that pAllowed(box, char) refuses is dropped.
function PDP_BoxKey(pId, pEvent, pKeyPressB, pRun, pAllowed)
{
  var vBox = PDP_GetById(pId);
  pEvent = pEvent || window.event;
  if (vBox == null)
    return true;
  var vCmdKeys = PDP_Attr(vBox, 'CmdKeys');
  var vCommand = pKeyPressB ? PDP_MatchKeyPress(vCmdKeys, pEvent) : PDP_MatchKeyDown(vCmdKeys, pEvent);
  if (vCommand != 0)
  {
    pRun(vBox, vCommand);
    return PDP_CancelEvent(pEvent);
  }
  var vChar = pKeyPressB ? PDP_EventChar(pEvent) : '';
  if (vChar == '' || pEvent.ctrlKey || pEvent.altKey || pAllowed(vBox, vChar))
    return true;
  return PDP_CancelEvent(pEvent);
}

// A date or time box gets the focus: the status text, and the text to tell a change by.
function PDP_BoxFocus(pId, pStatusText)
{
  var vBox = PDP_GetById(pId);
  if (pStatusText)
    window.status = pStatusText;
  if (vBox != null)
    PDP_SetAttr(vBox, 'LastText', vBox.value);
}

// A date or time box loses the focus: a value that a command changed (Dirty) is processed as a
// change, with the box's own onchange (its postback included) or else pChange.
function PDP_BoxBlur(pId, pClearStatusB, pChange)
{
  var vBox = PDP_GetById(pId);
  if (pClearStatusB)
    window.status = '';
  if (vBox == null || PDP_Attr(vBox, 'Dirty') != 'true')
    return;
  PDP_SetAttr(vBox, 'Dirty', 'false');
  if (typeof vBox.onchange == 'function')
    vBox.onchange();
  else
    pChange(vBox);
}
