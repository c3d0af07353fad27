// DateTextBox.js: DateTextBox D1 (range end D2 with 2 minimum days, min 2020-01-01, max
// 2030-12-31, today 2026-12-13) and D2 of dtb.html; MonthYearTextBox M1 of mytb.html; M2 with
// MonthYearPicker P9 after it, notifying every change, in mytbp.html; D3 and
// calendar C9 of dtbcal.html; S1 and S2 sharing a calendar in shared.html; QuickDateMenu Q1 of
// qdm.html (its rows end the postback call with ";", as QuickDateMenu now writes them).
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./page');

// The page with its postbacks recorded instead of submitted.
function dtbPage(fixture = 'dtb.html') {
  const page = load(fixture);
  page.posts = [];
  page.window.__doPostBack = (target, argument) => page.posts.push(target + ':' + argument);
  return page;
}

function change(page, id, text) {
  const box = page.byId(id);
  box.value = text;
  box.dispatchEvent(new page.window.Event('change'));
  return box;
}

test('a shorthand entry is rewritten in the box order; an invalid one gets the error colours', () => {
  const page = dtbPage();
  assert.strictEqual(change(page, 'D1', '32521').value, '03/25/2021');
  assert.deepStrictEqual(page.posts, ['D1:']);
  assert.strictEqual(page.byId('D1').style.color, '');
  change(page, 'D1', '13/45/2020');
  assert.strictEqual(page.byId('D1').style.color, 'red');
  assert.deepStrictEqual(page.posts, ['D1:'], 'an invalid date does not post back');
});

test('entries by the box rules: month names, two-digit years around the century break, parts from today', () => {
  const page = dtbPage();
  assert.strictEqual(change(page, 'D1', 'mar/7/21').value, '03/07/2021');
  assert.strictEqual(change(page, 'D1', 'September/7/29').value, '09/07/2029');
  assert.strictEqual(change(page, 'D1', '9/7/50').value, '09/07/1950', 'written, though out of range');
  assert.strictEqual(change(page, 'D1', '9/7').value, '09/07/2026');
  assert.strictEqual(change(page, 'D1', '2/30/2021').value, '2/30/2021', 'a day that does not exist stays as typed');
  assert.strictEqual(page.byId('D1').style.color, 'red');
  assert.strictEqual(change(page, 'D1', '  ').value, '');
  assert.strictEqual(page.byId('D1').style.color, '');
});

test('the next-day, next-month and today keys change the date, with CTRL and SHIFT where the key names them', () => {
  const page = dtbPage();
  const box = page.byId('D1');
  // The command keys as the server writes them for a browser with named keys (IE).
  box.setAttribute('CmdKeys', '{#40|1}{,|1}{#38|2}{.|2}{#34|3}{#33|4}{T|10}{S|14}');
  box.value = '01/31/2021';
  assert.strictEqual(page.key('D1', '.'), false);
  assert.strictEqual(box.value, '02/01/2021');
  page.key('D1', 'PageUp', { keyCode: 33 });
  assert.strictEqual(box.value, '03/01/2021');
  box.value = '01/31/2021';
  page.key('D1', 'PageUp', { keyCode: 33 });
  assert.strictEqual(box.value, '02/28/2021', 'the day is kept within the new month');
  page.key('D1', 't');
  assert.strictEqual(box.value, '12/13/2026');
  assert.strictEqual(box.getAttribute('Dirty'), 'true');
  page.key('D1', 's');
  assert.strictEqual(box.value, '07/04/2024');
  // SHIFT+PAGEUP and CTRL+SHIFT+PAGEDOWN as the server writes them: each only with its modifiers.
  box.setAttribute('CmdKeys', '{#33S|4}{#34CS|3}');
  box.value = '01/31/2021';
  page.key('D1', 'PageUp', { keyCode: 33 });
  page.key('D1', 'PageDown', { keyCode: 34, shiftKey: true });
  assert.strictEqual(box.value, '01/31/2021');
  page.key('D1', 'PageUp', { keyCode: 33, shiftKey: true });
  assert.strictEqual(box.value, '02/28/2021');
  page.key('D1', 'PageDown', { keyCode: 34, shiftKey: true, ctrlKey: true });
  assert.strictEqual(box.value, '01/28/2021');
});

test('typing: digits and the separator pass (the separator is not the help key), letters only with month names or the parser filter', () => {
  const page = dtbPage();
  assert.strictEqual(page.key('D2', '5'), true);
  assert.strictEqual(page.key('D2', 'x'), false, 'D2 takes no month names');
  assert.strictEqual(page.key('D1', 'x'), true, 'D1 takes month names');
  assert.strictEqual(page.key('D2', '*'), false);
  const box = page.byId('D1');
  for (const key of '3/7/21')
    if (page.key('D1', key))
      box.value += key;
  assert.strictEqual(box.value, '3/7/21', 'the separator is typed, not run as the help key');
  assert.strictEqual(page.visible('D1_CM'), false);
  page.key('D1', '?');
  assert.strictEqual(page.visible('D1_CM'), true);
});

test('a date past the maximum is refused with the out-of-range message', () => {
  const page = dtbPage();
  const box = page.byId('D1');
  box.setAttribute('ErrAOC', 'true');
  change(page, 'D1', '1/1/2031');
  assert.deepStrictEqual(page.window.alerts, ['The date must be between 01/01/2020 and 12/31/2030.']);
  assert.strictEqual(box.style.color, 'red');
  assert.deepStrictEqual(page.posts, []);
});

test('a range end earlier than the start plus the minimum days is moved; so is a start after the end', () => {
  const page = dtbPage();
  page.byId('D2').value = '03/26/2021';
  change(page, 'D1', '03/25/2021');
  assert.strictEqual(page.byId('D2').value, '03/27/2021');
  change(page, 'D2', '03/20/2021');
  assert.strictEqual(page.byId('D1').value, '03/18/2021');
});

test('the popup calendar shows the box date, and the day picked is written back', () => {
  const page = dtbPage();
  page.byId('D1').value = '03/25/2021';
  page.click('D1_PU_TG');
  assert.ok(page.visible('D1_PU_PN'));
  assert.strictEqual(page.byId('D1_PU_PN_MonthYearLabel').textContent, 'March 2021');
  const selected = page.byId('D1_PU_PN').getAttribute('SelectedCell');
  assert.strictEqual(page.byId(selected).textContent, '25');
  // March 2021 starts on a Monday: cell 1 is February 28, cell 11 is March 10.
  assert.strictEqual(page.byId('D1_PU_PN_11').textContent, '10');
  page.click('D1_PU_PN_11');
  assert.strictEqual(page.byId('D1').value, '03/10/2021');
  assert.deepStrictEqual(page.posts, ['D1:']);
  assert.ok(!page.visible('D1_PU_PN'), 'picking a day closes the popup');
  assert.deepStrictEqual(page.errors, []);
});

test('the month/year picker writes the month and year to a MonthYearTextBox', () => {
  const page = dtbPage('mytb.html');
  page.byId('M1').value = '05/2022';
  page.click('M1_PU_TG');
  assert.ok(page.visible('M1_PU_PN'));
  assert.strictEqual(page.byId('M1_PU_PN_Month').value, '5');
  assert.strictEqual(page.byId('M1_PU_PN_YC_0').textContent, '2017');
  assert.strictEqual(page.byId('M1_PU_PN_YC_0').getAttribute('InRange'), 'false', 'before the minimum year');
  page.click('M1_PU_PN_MC_7');
  page.click('M1_PU_PN_YC_6');
  page.click('M1_PU_PN_OK');
  assert.strictEqual(page.byId('M1').value, '08/2023');
  assert.ok(!page.visible('M1_PU_PN'));
  assert.deepStrictEqual(page.errors, []);
});

test('a month and then a year picked in a separate month/year picker fill the box', () => {
  const page = dtbPage('mytbp.html');
  page.click('P9_MC_6');
  assert.strictEqual(page.byId('M2').value, '');
  page.click('P9_YC_3');
  assert.strictEqual(page.byId('M2').value, '07/2024');
  assert.deepStrictEqual(page.errors, []);
});

test('a day picked in a separate calendar fills the box, and a date typed in the box selects it there', () => {
  const page = dtbPage('dtbcal.html');
  page.click('C9_15');   // December 2026 starts on a Tuesday: cell 15 is December 13
  assert.strictEqual(page.byId('D3').value, '12/13/2026');
  change(page, 'D3', '12/20/2026');
  assert.deepStrictEqual(['Day', 'Month', 'Year'].map((n) => page.byId('C9_' + n).value), ['20', '11', '2026']);
  assert.strictEqual(page.byId('C9_22').className, 'CSCSelectedDay');
  assert.deepStrictEqual(page.errors, []);
});

test('boxes that share one calendar each get the day picked from their own opening', () => {
  const page = dtbPage('shared.html');
  page.byId('S1').value = '05/05/2025';
  page.byId('S2').value = '03/25/2021';
  page.click('S2_PU_TG');
  assert.ok(page.visible('S1_PU_PN'));
  assert.strictEqual(page.byId('S1_PU_PN_MonthYearLabel').textContent, 'March 2021');
  page.click('S1_PU_PN_11');
  assert.strictEqual(page.byId('S2').value, '03/10/2021');
  assert.strictEqual(page.byId('S1').value, '05/05/2025');
  assert.deepStrictEqual(page.errors, []);
});

test('a quick date menu row fills the box and its range end, then posts back', () => {
  const page = dtbPage('qdm.html');
  page.click('Q1_TG');
  assert.ok(page.visible('Q1_PN'));
  page.click(page.byId('Q1_PN_MenuTable').rows[0]);
  assert.deepStrictEqual([page.byId('D6').value, page.byId('D7').value], ['12/01/2026', '12/31/2026']);
  assert.deepStrictEqual(page.posts, ['Q1:OnSelection']);
  assert.ok(!page.visible('Q1_PN'));
  assert.deepStrictEqual(page.errors, []);
});
