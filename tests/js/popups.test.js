// PDP_Globals.js and CS_Menu.js: popups, context menus and element lookup.
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./page');

test('a toggle opens its panel, and a second toggle closes the first', () => {
  const page = load('dtb.html');
  page.click('D1_PU_TG');
  assert.ok(page.visible('D1_PU_PN'));
  page.click('D2_PU_TG');
  assert.ok(!page.visible('D1_PU_PN'));
  assert.ok(page.visible('D2_PU_PN'));
  page.click('D2_PU_TG');
  assert.ok(!page.visible('D2_PU_PN'));
  assert.deepStrictEqual(page.errors, []);
});

test('a click outside the open popup closes it; a click inside keeps it', () => {
  const page = load('dtb.html');
  page.click('D1_PU_TG');
  page.click('D1_PU_PN_DayHeader');
  assert.ok(page.visible('D1_PU_PN'));
  page.click(page.document.body);
  assert.ok(!page.visible('D1_PU_PN'));
});

test('an onpopup script that sets vResult to false keeps the panel closed', () => {
  const page = load('dtb.html');
  page.byId('D1').disabled = true;   // DTB_OnPopup refuses a disabled box
  page.click('D1_PU_TG');
  assert.ok(!page.visible('D1_PU_PN'));
});

test('a click on an element of a click list opens its menu at the mouse; a command row runs its script and closes it', () => {
  const page = load('ctxmenu.html', '<script>var gDone = 0; function doIt() { gDone++; }</script>');
  page.click('L1', { clientX: 40, clientY: 25 });
  const menu = page.byId('CMX');
  assert.ok(page.visible('CMX'));
  assert.strictEqual(menu.style.left, '40px');
  assert.strictEqual(menu.style.top, '25px');
  page.click(page.byId('CMX_MenuTable').rows[0]);
  assert.strictEqual(page.window.gDone, 1);
  assert.ok(!page.visible('CMX'));
  assert.deepStrictEqual(page.errors, []);
});

test('a right-click list item opens its menu on contextmenu and keeps the browser menu away', () => {
  const page = load('ctxmenu.html');
  page.window.gPBC_PUBT[0] = new page.window.String('right');
  page.window.eval('PM_Initialize();');
  const event = new page.window.MouseEvent('contextmenu', { bubbles: true, cancelable: true, clientX: 5, clientY: 6 });
  assert.strictEqual(page.byId('L1').dispatchEvent(event), false);
  assert.ok(page.visible('CMX'));
});

test('PDP_GetById finds an element by id, by the ClientID of a UniqueID and by name', () => {
  const page = load('ctxmenu.html', '<input name="G$Field" id="G_Field" /><input name="OnlyName" />');
  const find = page.window.PDP_GetById;
  assert.strictEqual(find('L1'), page.byId('L1'));
  assert.strictEqual(find('G$Field'), page.byId('G_Field'));
  assert.strictEqual(find('OnlyName').name, 'OnlyName');
  assert.strictEqual(find('missing'), null);
});
