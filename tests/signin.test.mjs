// Sign-in (member/app/logout.aspx) and the member check that every page makes first.
import { test } from 'node:test';
import assert from 'node:assert/strict';
import { SITE, WEBOT, newPage, signIn, sql, text } from './site.mjs';

test('a correct pair signs in and opens the 1-digit wager page of D3', async () => {
    const page = await newPage();
    await signIn(page);
    assert.equal(page.url(), WEBOT + 'ld_1zEd.aspx?GameType=D3');
    assert.equal(await text(page, 'LabUsername'), 'demo');
    assert.equal(await text(page, 'Labtmwinno'), '2026026');
    assert.equal(await page.textContent('.PageFoot'), '© 福彩娱乐');
});

test('a wrong password, an empty field or a stopped member is refused', async () => {
    const page = await newPage();
    await signIn(page, 'demo', 'wrong');
    assert.match(page.url(), /member\/app\/logout\.aspx$/);
    assert.equal(await text(page, 'LabMessage'), '帐号或密码错误！');
    await signIn(page, 'demo', '');
    assert.equal(await text(page, 'LabMessage'), '请输入帐号及密码！');
    await signIn(page, 'stopped', 'stopped123');
    assert.equal(await text(page, 'LabMessage'), '帐号或密码错误！');
});

test('ReturnUrl is where a correct sign-in goes', async () => {
    const page = await newPage();
    await page.goto(SITE + '/member/app/logout.aspx?ReturnUrl=' + encodeURIComponent('/member/WebOt/ld_1z.aspx?GameType=TM'));
    await page.fill('#TxtUserId', 'demo');
    await page.fill('#TxtPassword', 'demo123');
    await Promise.all([page.waitForNavigation(), page.click('#ButLogin')]);
    assert.equal(page.url(), WEBOT + 'ld_1z.aspx?GameType=TM');
});

test('without a session, or once the member is stopped, a page goes to the sign-in page', async () => {
    const page = await newPage();
    await page.goto(WEBOT + 'ld_1z.aspx?GameType=D3');
    assert.equal(page.url(), SITE + '/member/app/logout.aspx');
    await signIn(page);
    sql("UPDATE member SET UserStop = '1' WHERE UserId = 'demo'");
    await page.goto(WEBOT + 'ld_1z.aspx?GameType=D3');
    assert.equal(page.url(), SITE + '/member/app/logout.aspx');
});
