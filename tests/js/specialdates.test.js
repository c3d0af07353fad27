// SpecialDates.js: SpecialDates SD1 of cal.html (2024-12-25 unselectable "Christmas",
// 2024-12-31 suggested "New Year's Eve", Sundays unselectable) and the UnselectableDatesValidator.
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./page');

// The data block of SD1 in cal.html, given another id.
const dataBlock = (id) => `var gCUD_UnselPrec_${id}=true;
var gCUD_${id} = new Array(8);
gCUD_InitTemp = gCUD_${id};
gCUD_InitTemp[0] = new Array(2);
for (var i = 1; i <= 7; i++) gCUD_InitTemp[i] = new Array(i == 1 ? 1 : 0);
SD_InstallSD(0,0,2024,11,25,2024,11,25,false,'Christmas','SD_Unselectable1','SD_UnselectableOM1',"");
SD_InstallSD(0,1,2024,11,31,2024,11,31,true,'New Year\\'s Eve','SD_Selectable1','SD_SelectableOM1',"");
SD_InstallSD(1,0,1,0,1,9999,11,31,false,'','SD_Unselectable1','SD_UnselectableOM1',"");`;

test('the data block installs the dates that the calendar looks up', () => {
  const page = load('cal.html');
  const find = (y, m, d) => page.window.SD_FindDate('SD1', new page.window.Date(y, m - 1, d));
  const christmas = find(2024, 12, 25);
  assert.deepStrictEqual([christmas.fSelectableB, christmas.fLabel], [false, 'Christmas']);
  assert.strictEqual(find(2024, 12, 22).fSelectableB, false, 'a Sunday');
  assert.strictEqual(find(2024, 12, 31).fLabel, "New Year's Eve");
  assert.strictEqual(find(2024, 12, 24), null, 'a plain weekday');
});

test('with precedence to selectable dates, a selectable dated entry wins over an unselectable weekday', () => {
  const page = load('cal.html');
  const w = page.window;
  w.SD_InstallSD(0, 1, 2024, 11, 29, 2024, 11, 31, true, 'Open Sunday', '', '', '');   // replaces New Year's Eve
  assert.strictEqual(w.SD_FindDate('SD1', new w.Date(2024, 11, 29)).fLabel, '', 'unselectable precedence: the Sunday rule');
  w.gCUD_UnselPrec_SD1 = false;
  assert.strictEqual(w.SD_FindDate('SD1', new w.Date(2024, 11, 29)).fLabel, 'Open Sunday');
  assert.strictEqual(w.SD_FindDate('SD1', new w.Date(2024, 11, 22)).fSelectableB, false);
});

test('the validator answers false with its message for an unselectable date and true for an empty box', () => {
  const page = load('val.html', '');
  page.window.eval(dataBlock('SD8'));
  const span = page.document.createElement('span');
  span.setAttribute('SpDatesID', 'SD8');
  span.setAttribute('EM', '{0} is closed');
  span.setAttribute('NoLabelEM', 'Closed');
  span.setAttribute('HasText', 'false');
  span.controltovalidate = 'D8';
  page.byId('D8').value = '12/25/2024';
  assert.strictEqual(page.window.SD_UnselectableEvaluateIsValid(span), false);
  assert.strictEqual(span.errormessage, 'Christmas is closed');
  assert.strictEqual(span.textContent, 'Christmas is closed');
  page.byId('D8').value = '12/22/2024';
  assert.strictEqual(page.window.SD_UnselectableEvaluateIsValid(span), false);
  assert.strictEqual(span.errormessage, 'Closed', 'no label');
  page.byId('D8').value = '';
  assert.strictEqual(page.window.SD_UnselectableEvaluateIsValid(span), true);
  page.byId('D8').value = '12/24/2024';
  assert.strictEqual(page.window.SD_UnselectableEvaluateIsValid(span), true);
});
