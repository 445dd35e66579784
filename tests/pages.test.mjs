// The odds pages and the draw results: each page shows figures of the seed, then the branches
// that they rest on.
import { test } from 'node:test';
import assert from 'node:assert/strict';
import { SITE, WEBOT, memberPage, newPage, sql, text, connections } from './site.mjs';

const texts = (page, ids) => Promise.all(ids.map((id) => text(page, id)));
const tab = (page, id) => page.getAttribute('#' + id, 'class');

test('ld_2z shows the odds of class 02 by pair and its limits', async () => {
    const page = await memberPage('ld_2z.aspx?GameType=D3');
    assert.deepEqual(await texts(page, ['Label0', 'Label1', 'LabDd02', 'LabDz02', 'LabDx02']), ['98', '49', '2', '2000', '10000']);
    assert.equal(await tab(page, 'linkZm1'), 'onTagClick');
});

test('ld_2dw shows the class of its tab', async () => {
    const page = await memberPage('ld_2dw.aspx?GameType=D3&classid=31');
    assert.deepEqual(await texts(page, ['Label7', 'LabDz31', 'LabDz30']), ['98', '2000', '']);
    assert.equal(await tab(page, 'linkZm3'), 'onTagClick');
});

test('ld_3z shows the odds of class 03 by how many orders a number has', async () => {
    const page = await memberPage('ld_3z.aspx?GameType=P3');
    assert.deepEqual(await texts(page, ['Label0', 'Label1', 'Label2', 'Label219', 'LabDx03']), ['980', '326.667', '326.667', '980', '5000']);
});

test('ld_3dw shows the odds of all 1000 numbers of class 50', async () => {
    const page = await memberPage('ld_3dw.aspx?GameType=D3');
    assert.deepEqual(await texts(page, ['Label0', 'Label999', 'LabDz50']), ['980', '980', '1000']);
    assert.equal(await tab(page, 'linkZm2'), 'onTagClick');
});

test('ld_4Hs shows the odds of each digit sum', async () => {
    const page = await memberPage('ld_4Hs.aspx?GameType=D3');
    assert.deepEqual(await texts(page, ['Label0', 'Label13', 'Label27', 'LabDz20']), ['980', '13.067', '980', '2000']);
});

test('ld_Kd shows the odds of class 21', async () => {
    const page = await memberPage('ld_Kd.aspx?GameType=TM');
    assert.deepEqual(await texts(page, ['Label5', 'LabDx21']), ['9.5', '20000']);
});

test('ld_Hews shows the class of its tab', async () => {
    const page = await memberPage('ld_Hews.aspx?GameType=D3&classid=28');
    assert.deepEqual(await texts(page, ['Label9', 'LabDd28', 'LabDd25']), ['9.6', '2', '']);
    assert.equal(await tab(page, 'linkZm4'), 'onTagClick');
});

test('ld_4Ds shows the odds of classes 41, 42 and 43 with their links', async () => {
    const page = await memberPage('ld_4Ds.aspx?GameType=D3');
    assert.deepEqual(await texts(page, ['Label0', 'Label11']), ['1.95', '1.95']);
    const id = sql("SELECT TmTypeId FROM tmtype WHERE GameType = 'D3' AND tmClassId = '43' AND TmTypeCaption = '11'");
    assert.equal(await page.getAttribute('#Label11', 'href'), 'FT_order.aspx?TmClassId=43&TmTypeId=' + id);
});

test('ld_9z builds a radio and an odds cell for each type of 组三 and 组六', async () => {
    const page = await memberPage('../d3/WebOt/ld_9z.aspx?GameType=D3');
    assert.equal(await text(page, 'LabItemCaption'), '组三');
    assert.equal(await page.locator('#TableA input[type=radio]').count(), 7);
    assert.equal(await page.textContent('#TableA tr:nth-child(2) td:first-child'), '26.667');
    await page.click('#linkZ6 a');
    assert.equal(await text(page, 'LabItemCaption'), '组六');
    assert.equal(await page.textContent('#TableA tr:nth-child(2) td:first-child'), '40');
});

test('LT_result lists the drawn results of the member\'s company, ten a page', async () => {
    const page = await memberPage('LT_result.aspx?GameType=D3');
    assert.equal(await text(page, 'ContSumPage'), '3');
    assert.equal(await page.locator('#TableA tr').count(), 11);
    assert.deepEqual(await page.locator('#TableA tr:nth-child(2) td').allTextContents(),
        ['2026025', '26-01-25', '5', '6', '9', '20', '单', '双', '单']);
    assert.equal(await page.getAttribute('#TableA tr:nth-child(2) td:nth-child(3)', 'background'), '../imagesBall/r.gif');
});

test('LT_result: the page picker opens the second page; CoNo shows a company without a session', async () => {
    const page = await memberPage('LT_result.aspx?GameType=D3');
    await Promise.all([page.waitForNavigation(), page.selectOption('#DDPage', '2')]);
    assert.equal(await page.textContent('#TableA tr:nth-child(2) td'), '2026015');
    assert.equal(await page.inputValue('#DDPage'), '2');
    const guest = await newPage();
    await guest.goto(WEBOT + 'LT_result.aspx?GameType=TM&CoNo=C01&Pageid=3');
    assert.equal(await guest.locator('#TableA tr').count(), 6);
    await guest.goto(WEBOT + 'LT_result.aspx?GameType=TM');
    assert.equal(guest.url(), SITE + '/member/app/logout.aspx');
    assert.equal(await connections(), 0);
});

test('a draw past its closing time hides the table', async () => {
    sql("UPDATE tmno SET tmwinend = '2000-01-01' WHERE GameType = 'D3' AND TmZma IS NULL");
    const page = await memberPage('ld_1z.aspx?GameType=D3');
    assert.equal(await page.getAttribute('#Td_Cont', 'class'), 'Td_Table_Stop');
    assert.equal(await page.locator('#TableKK').count(), 0);
});

test('a closed type shows 封 and a classid the page does not know loads no odds', async () => {
    sql("UPDATE tmtype SET TmTypeStop = '1' WHERE GameType = 'D3' AND tmClassId = '11' AND TmTypeCaption = '4'");
    const page = await memberPage('ld_1z.aspx?GameType=D3&classid=11');
    assert.deepEqual(await texts(page, ['Label4', 'Label5']), ['封', '9.8']);
    assert.equal(await page.getAttribute('#Label4', 'class'), 'Show_PlStop');
    await page.goto(WEBOT + 'ld_1z.aspx?GameType=D3&classid=99');
    assert.deepEqual(await texts(page, ['Label4', 'LabDd11']), ['', '']);
    assert.equal(await page.inputValue('#TxtClassid'), '');
});
